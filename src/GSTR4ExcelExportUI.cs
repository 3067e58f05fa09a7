/*
 * Builds a GSTR-4 return from the stockist data set, either by filling an Excel workbook that
 * already exists at the save path or by writing a JSON file there. The form only shows a marquee
 * while the work runs: its Shown handler starts ExportGSTR4 or ExportGSTR4JSON on a background
 * task. Both paths share GetB2BDataTable and Get_CDNR_5B_DataTable for purchases and supplier
 * notes. Get_CDNR_5B_DataTable also stores the customer note totals in fields, and the turnover
 * figures read those fields afterwards, so it must run before them. Every path ends by posting a
 * close to the UI thread with excelLoaded set, which FormClosing needs before it lets a user close
 * go through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalsaVan
{
    public partial class GSTR4ExcelExportUI : Form
    {
        /// <summary>
        /// Gate for FormClosing: until this is true, a user close within three minutes of Shown is
        /// cancelled. Each close the exports post to the UI thread sets it first.
        /// </summary>
        private bool excelLoaded = false;
        string savePath;
        /// <summary>
        /// Only its Period.FromDate and Period.ToDate are read, as the date range passed to every
        /// fill query.
        /// </summary>
        UserInputParameters userInput;
        /// <summary>
        /// Selects the export path in the Shown handler. Only the exact text "JSON" picks the JSON
        /// export; any other value runs the Excel export.
        /// </summary>
        string _gstr4FileType = "EXCEL";
        /// <summary>
        /// Sums of taxable_amt over customer debit (DN) and credit (CN) notes, split by gst_rate
        /// nonzero (taxable) or zero (non-taxable). Get_CDNR_5B_DataTable writes them, and the
        /// turnover figures for the Excel sheet and the JSON read them afterwards. They are never
        /// reset, so a sum that finds no rows leaves the earlier value in place.
        /// </summary>
        decimal _custTaxableDNTotal = 0, _custTaxableCNTotal = 0, _custNonTaxableDNTotal = 0, _custNonTaxableCNTotal = 0;
        /// <summary>
        /// Set when the form is shown. FormClosing measures the three-minute limit from here.
        /// </summary>
        DateTime startDateTime;

        /// <summary>
        /// Leaves _gstr4FileType at "EXCEL", so the form fills the workbook at saveFilePath.
        /// </summary>
        public GSTR4ExcelExportUI(string saveFilePath, UserInputParameters userInputParameters)
        {
            InitializeComponent();
            this.savePath = saveFilePath;
            this.userInput = userInputParameters;
        }

        /// <summary>
        /// Any gstr4fileType other than "JSON" still runs the Excel export. Only the heading label
        /// changes for JSON.
        /// </summary>
        public GSTR4ExcelExportUI(string gstr4fileType, string saveFilePath, UserInputParameters userInputParameters)
        {
            InitializeComponent();
            this.savePath = saveFilePath;
            this.userInput = userInputParameters;
            _gstr4FileType = gstr4fileType;
            if (gstr4fileType == "JSON")
                label1.Text = "Preparing GSTR-4 JSON";
        }

        /// <summary>
        /// Runs on the UI thread once the form is first displayed. The export is started on a task
        /// so the marquee keeps moving and the window stays responsive.
        /// </summary>
        private void GSTR4ExcelExportUI_Shown(object sender, EventArgs e)
        {
            // This catch only sees failures that happen while the task is being scheduled. Errors
            // inside the task are caught in the export methods themselves, which report them and
            // close the form.
            try
            {
                startDateTime = DateTime.Now;
                if (_gstr4FileType == "JSON")
                    Task.Factory.StartNew(() => ExportGSTR4JSON(savePath, userInput));
                else
                    Task.Factory.StartNew(() => ExportGSTR4(savePath, userInput));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the workbook at saveFilePath in a hidden Excel instance and fills four named
        /// sheets. The Home sheet gets the firm GSTIN, 4-A&amp;B(B2B) gets the purchase rows,
        /// 5B(CDNR) gets the supplier notes, and 6(TXOS) gets two turnover figures. Excel is then
        /// shown, the workbook is saved, and the form is closed. On success the Excel instance is
        /// left open for the user. On failure it is quit without saving.
        /// </summary>
        public void ExportGSTR4(string saveFilePath, UserInputParameters userInputParameters)
        {
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Microsoft.Office.Interop.Excel.Workbook workbook;
            Microsoft.Office.Interop.Excel.Worksheet workSheet;
            try
            {
                DateTime dateFrom = userInputParameters.Period.FromDate, dateTo = userInputParameters.Period.ToDate;

                // Missing.Value fills each optional COM argument of Workbooks.Open that is left at
                // Excel's default.
                object misValue = System.Reflection.Missing.Value;
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                excelApp.Visible = false;
                // The third argument (ReadOnly false) opens the file for writing, so the later
                // Save writes back to saveFilePath. The seventh (true) ignores a read-only
                // recommendation, and the thirteenth (false) keeps the file off the recent-files
                // list. The file must already be a workbook with sheets named exactly "Home",
                // "4-A&B(B2B)", "5B(CDNR)" and "6(TXOS)". A missing name throws and lands in the
                // catch below.
                workbook = excelApp.Workbooks.Open(saveFilePath, misValue, false, misValue, misValue, misValue, true, misValue, misValue, misValue, misValue, misValue, false, misValue, misValue);
                // Manual calculation keeps Excel from recalculating the workbook on every cell
                // write; it is automatic again before Excel is shown.
                excelApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                workSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets["Home"];
                Microsoft.Office.Interop.Excel.Range xlRange = workSheet.Range["B7", "B7"];
                xlRange.Cells[1, 1] = Firm.FirmGSTIN;

                var b2bTable = GetB2BDataTable(dateFrom, dateTo);
                workSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets["4-A&B(B2B)"];
                // Writes are addressed through Cells relative to B7, the range's top-left cell.
                // Table row r, column c goes to sheet row 7 + r, column B + c. For example, row 0,
                // column 0 (supplier_gstin) lands in B7, and row 2, column 3 (purch_invoice_value)
                // lands in E9.
                xlRange = workSheet.Range["B7", "B" + (b2bTable.Rows.Count + 7)];
                for (int row = 0; row < b2bTable.Rows.Count; row++)
                {
                    for (int col = 0; col < b2bTable.Columns.Count; col++)
                    {
                        // Columns 9, 10 and 11 of the projection from GetB2BDataTable are igst,
                        // cgst and sgst. They are skipped, so sheet columns K, L and M keep
                        // whatever the workbook already holds. Changing the column list in
                        // GetB2BDataTable shifts both these indices and the sheet columns.
                        if (col == 9 || col == 10 || col == 11)
                            continue;
                        else
                            xlRange.Cells[row + 1, col + 1] = b2bTable.Rows[row][col];
                    }
                }

                // Besides returning the supplier notes, this call fills the customer note totals
                // that the 6(TXOS) figures below subtract and add. It must come before them.
                var cdnrTable = Get_CDNR_5B_DataTable(dateFrom, dateTo);
                workSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets["5B(CDNR)"];
                xlRange = workSheet.Range["B7", "B" + (cdnrTable.Rows.Count + 7)];
                for (int row = 0; row < cdnrTable.Rows.Count; row++)
                {
                    for (int col = 0; col < cdnrTable.Columns.Count; col++)
                    {
                        // Columns 11, 12 and 13 of the note projection are igst, cgst and sgst,
                        // which are left unwritten here (sheet columns M, N and O). The split
                        // computed for them in Get_CDNR_5B_DataTable is therefore used only by the
                        // JSON export.
                        if (col == 11 || col == 12 || col == 13)
                            continue;
                        else
                            xlRange.Cells[row + 1, col + 1] = cdnrTable.Rows[row][col];
                    }
                }

                workSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets["6(TXOS)"];
                xlRange = workSheet.Range["C7", "C7"];
                // C7 receives net non-taxable turnover: sales turnover less customer credit notes
                // plus customer debit notes, all at zero rate. For example, 50000 − 2000 + 500
                // gives 48500, written as text.
                xlRange.Cells[1, 1] = Convert.ToString(GetNonTaxableTurnover(dateFrom, dateTo) - _custNonTaxableCNTotal + _custNonTaxableDNTotal);
                workSheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Sheets["6(TXOS)"];
                xlRange = workSheet.Range["C8", "C8"];
                // C8 is the same calculation for taxable turnover, using the nonzero-rate customer
                // note totals.
                xlRange.Cells[1, 1] = Convert.ToString(GetTaxableTurnover(dateFrom, dateTo) - _custTaxableCNTotal + _custTaxableDNTotal);

                excelApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                excelApp.Visible = true;
                // A failed save is reported, but the visible workbook stays open in Excel with its
                // filled cells, so the user can still save it by hand.
                try
                {
                    excelApp.ActiveWorkbook.Save();
                }
                catch (Exception x)
                {
                    MessageBox.Show("Can not save file" + System.Environment.NewLine + x.Message);
                }
                try
                {
                    // The close must run on the UI thread, so it is posted with BeginInvoke.
                    // excelLoaded is set inside the same action before Close, so FormClosing lets
                    // the close through. Any failure to post is swallowed.
                    this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                }
                catch
                {
                }

                workSheet = null;
                workbook = null;
                excelApp = null;
                // Also set on the worker thread, so a user close is allowed even if the posted
                // close above never ran.
                excelLoaded = true;
            }
            catch (Exception ex)
            {
                // A COM error whose text carries this class-not-registered code is shown as Excel
                // not being installed. Every other failure shows the full exception text.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show(ex.ToString());

                // The export failed before Excel was shown: the hidden instance is quit, its
                // workbook unsaved.
                if (excelApp != null)
                {
                    // DisplayAlerts is turned off first so that Quit does not stop on a save
                    // prompt for the modified workbook.
                    excelApp.DisplayAlerts = false;
                    excelApp.Quit();
                }
                workSheet = null;
                workbook = null;
                excelApp = null;
                // Closes the progress form after any failure, again setting excelLoaded first so
                // FormClosing does not cancel.
                this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
            }
        }

        /// <summary>
        /// Fetches purchase invoice rows for the period, one row per invoice line, and reshapes
        /// them into the fixed column order that both exports index. The columns that are added are
        /// filled row by row, then the table is projected into a new one.
        /// </summary>
        private DataTable GetB2BDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR4_PurchaseDataTable dt = new DataSetStockist.GSTR4_PurchaseDataTable();
            new DataSetStockistTableAdapters.GSTR4_PurchaseTableAdapter().Fill_B2B_ExcelOfflineTool(dt, fromDate, toDate);
            // invoice_date holds the purchase date as dd-MM-yyyy text. action is a constant "Add"
            // for every row.
            dt.Columns.Add("invoice_date", typeof(string));
            dt.Columns.Add("action", typeof(string));

            foreach (DataRow dr in dt.Rows)
            {
                // Every row's pos is overwritten with the firm's own place of supply, whatever the
                // query returned.
                dr["pos"] = Firm.FirmPOS;
                dr["action"] = "Add";
                try
                {
                    // If the date cannot be converted, the text stays empty. The JSON export later
                    // rejects an empty invoice date, while the Excel export writes the empty text
                    // as it is.
                    dr["invoice_date"] = Convert.ToDateTime(dr["purch_invoice_date"]).ToString("dd-MM-yyyy");
                }
                catch
                {
                    dr["invoice_date"] = "";
                }
            }

            dt.AcceptChanges();

            // ToTable(false, …) keeps every row and only picks and orders the columns. The
            // position of each name here is what the Excel skip indices and sheet columns depend
            // on.
            return new DataView(dt).ToTable(false, "supplier_gstin", "purch_invoice_no", "invoice_date", "purch_invoice_value", "pos", "reverse_charge", "invoice_type", "gst_rate", "taxable_amt", "igst", "cgst", "sgst", "cess", "action");
        }

        /// <summary>
        /// Loads four note sets for the period: supplier debit notes, supplier credit notes,
        /// customer debit notes and customer credit notes. Each is normalised the same way. Only
        /// the two supplier sets are returned, merged. The two customer sets are used only to set
        /// the four _cust… totals as a side effect.
        /// </summary>
        private DataTable Get_CDNR_5B_DataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.CrDrNoteDataTable supplierDebitNotes = new DataSetStockist.CrDrNoteDataTable();
            new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_DebitNote_Supp(supplierDebitNotes, fromDate, toDate);
            // These text and tax columns do not come from the query. They are added before the
            // loop so it can fill them.
            supplierDebitNotes.Columns.Add("inv_dt", typeof(string));
            supplierDebitNotes.Columns.Add("note_dt", typeof(string));
            supplierDebitNotes.Columns.Add("igst", typeof(decimal));
            supplierDebitNotes.Columns.Add("cgst", typeof(decimal));
            supplierDebitNotes.Columns.Add("sgst", typeof(decimal));
            supplierDebitNotes.Columns.Add("action", typeof(string));

            foreach (DataRow dr in supplierDebitNotes.Rows)
            {
                // reverse_charge and pre_gst are forced to "No" for every note, whatever the
                // database held.
                dr["reverse_charge"] = "No";
                dr["note_type"] = "Debit Note";
                dr["pre_gst"] = "No";
                dr["action"] = "Add";
                try
                {
                    // Both dates are stored as yyyyMMdd text and are rewritten as dd-MM-yyyy. If
                    // either parse fails, both dates end up empty, even when the other one had
                    // parsed. The JSON export rejects empty dates.
                    dr["inv_dt"] = DateTime.ParseExact(Convert.ToString(dr["invoice_date"]), "yyyyMMdd", null).ToString("dd-MM-yyyy");
                    dr["note_dt"] = DateTime.ParseExact(Convert.ToString(dr["note_date"]), "yyyyMMdd", null).ToString("dd-MM-yyyy");
                }
                catch
                {
                    dr["inv_dt"] = "";
                    dr["note_dt"] = "";
                }
                // A state_code different from the firm's marks the note Inter State. The JSON
                // export later turns this into INTER or INTRA.
                if (Convert.ToString(dr["state_code"]) != Firm.FirmStateCode)
                    dr["supply_type"] = "Inter State";
                else
                    dr["supply_type"] = "Intra State";
                // The note's tax goes to IGST under tax code C, else to SGST and CGST.
                dr["igst"] = Convert.ToString(dr["tax_code"]) == "C" ? dr["tax1_amt"] : 0m;
                dr["sgst"] = Convert.ToString(dr["tax_code"]) == "C" ? 0m : dr["tax1_amt"];
                dr["cgst"] = Convert.ToString(dr["tax_code"]) == "C" ? 0m : dr["tax2_amt"];
                // The stored reason text is reduced to three labels by substring match. A reason
                // containing neither phrase becomes "Others".
                if (Convert.ToString(dr["reason"]).Contains("01-Sales Return"))
                    dr["reason"] = "Sales Return";
                else if (Convert.ToString(dr["reason"]).Contains("04-Correction in Invoice"))
                    dr["reason"] = "Correction in Invoice";
                else
                    dr["reason"] = "Others";
            }

            supplierDebitNotes.AcceptChanges();

            // Supplier credit notes go through the same steps as the debit notes above. Only
            // note_type differs.
            var supplierCreditNotes = new DataSetStockist.CrDrNoteDataTable();
            new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_CreditNote_Supp(supplierCreditNotes, fromDate, toDate);
            supplierCreditNotes.Columns.Add("inv_dt", typeof(string));
            supplierCreditNotes.Columns.Add("note_dt", typeof(string));
            supplierCreditNotes.Columns.Add("igst", typeof(decimal));
            supplierCreditNotes.Columns.Add("cgst", typeof(decimal));
            supplierCreditNotes.Columns.Add("sgst", typeof(decimal));
            supplierCreditNotes.Columns.Add("action", typeof(string));
            foreach (DataRow dr in supplierCreditNotes.Rows)
            {
                dr["reverse_charge"] = "No";
                dr["note_type"] = "Credit Note";
                dr["pre_gst"] = "No";
                dr["action"] = "Add";
                try
                {
                    dr["inv_dt"] = DateTime.ParseExact(Convert.ToString(dr["invoice_date"]), "yyyyMMdd", null).ToString("dd-MM-yyyy");
                    dr["note_dt"] = DateTime.ParseExact(Convert.ToString(dr["note_date"]), "yyyyMMdd", null).ToString("dd-MM-yyyy");
                }
                catch
                {
                    dr["inv_dt"] = "";
                    dr["note_dt"] = "";
                }
                if (Convert.ToString(dr["state_code"]) != Firm.FirmStateCode)
                    dr["supply_type"] = "Inter State";
                else
                    dr["supply_type"] = "Intra State";
                // The note's tax goes to IGST under tax code C, else to SGST and CGST.
                dr["igst"] = Convert.ToString(dr["tax_code"]) == "C" ? dr["tax1_amt"] : 0m;
                dr["sgst"] = Convert.ToString(dr["tax_code"]) == "C" ? 0m : dr["tax1_amt"];
                dr["cgst"] = Convert.ToString(dr["tax_code"]) == "C" ? 0m : dr["tax2_amt"];
                if (Convert.ToString(dr["reason"]).Contains("01-Sales Return"))
                    dr["reason"] = "Sales Return";
                else if (Convert.ToString(dr["reason"]).Contains("04-Correction in Invoice"))
                    dr["reason"] = "Correction in Invoice";
                else
                    dr["reason"] = "Others";
            }

            supplierCreditNotes.AcceptChanges();


            // Customer debit notes get no action column and no tax split, because they are never
            // returned. They are only summed below.
            var customerDebitNotes = new DataSetStockist.CrDrNoteDataTable();
            new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_DebitNote_Cust(customerDebitNotes, fromDate, toDate);
            customerDebitNotes.Columns.Add("inv_dt", typeof(string));
            customerDebitNotes.Columns.Add("note_dt", typeof(string));
            customerDebitNotes.Columns.Add("igst", typeof(decimal));
            customerDebitNotes.Columns.Add("cgst", typeof(decimal));
            customerDebitNotes.Columns.Add("sgst", typeof(decimal));


            foreach (DataRow dr in customerDebitNotes.Rows)
            {
                dr["reverse_charge"] = "No";
                dr["note_type"] = "Debit Note";
                dr["pre_gst"] = "No";
                try
                {
                    dr["inv_dt"] = DateTime.ParseExact(Convert.ToString(dr["invoice_date"]), "yyyyMMdd", null).ToString("dd-MM-yyyy");
                    dr["note_dt"] = DateTime.ParseExact(Convert.ToString(dr["note_date"]), "yyyyMMdd", null).ToString("dd-MM-yyyy");
                }
                catch
                {
                    dr["inv_dt"] = "";
                    dr["note_dt"] = "";
                }
                if (Convert.ToString(dr["state_code"]) != Firm.FirmStateCode)
                    dr["supply_type"] = "Inter State";
                else
                    dr["supply_type"] = "Intra State";
                // The reason mapping has no effect on the result, since these rows feed only the
                // SUM below.
                if (Convert.ToString(dr["reason"]).Contains("01-Sales Return"))
                    dr["reason"] = "Sales Return";
                else if (Convert.ToString(dr["reason"]).Contains("04-Correction in Invoice"))
                    dr["reason"] = "Correction in Invoice";
                else
                    dr["reason"] = "Others";
            }

            customerDebitNotes.AcceptChanges();

            if (customerDebitNotes != null)
            {
                // Compute returns DBNull when no row matches the filter. In that case the field
                // keeps its current value instead of dropping to zero. For example, notes with
                // taxable_amt 1000 at rate 12 and 400 at rate 0 give a taxable total of 1000 and a
                // non-taxable total of 400.
                var taxableDN = customerDebitNotes.Compute("SUM(taxable_amt)", "gst_rate<>0");
                if (taxableDN != null && taxableDN != DBNull.Value)
                    _custTaxableDNTotal = Convert.ToDecimal(taxableDN);

                var nonTaxableDN = customerDebitNotes.Compute("SUM(taxable_amt)", "gst_rate=0");
                if (nonTaxableDN != null && nonTaxableDN != DBNull.Value)
                    _custNonTaxableDNTotal = Convert.ToDecimal(nonTaxableDN);
            }

            // Customer credit notes are handled like the customer debit notes and set the two CN
            // totals.
            var customerCreditNotes = new DataSetStockist.CrDrNoteDataTable();
            new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_CreditNote_Cust(customerCreditNotes, fromDate, toDate);
            customerCreditNotes.Columns.Add("inv_dt", typeof(string));
            customerCreditNotes.Columns.Add("note_dt", typeof(string));
            customerCreditNotes.Columns.Add("igst", typeof(decimal));
            customerCreditNotes.Columns.Add("cgst", typeof(decimal));
            customerCreditNotes.Columns.Add("sgst", typeof(decimal));


            foreach (DataRow dr in customerCreditNotes.Rows)
            {
                dr["reverse_charge"] = "No";
                dr["note_type"] = "Credit Note";
                dr["pre_gst"] = "No";
                try
                {
                    dr["inv_dt"] = DateTime.ParseExact(Convert.ToString(dr["invoice_date"]), "yyyyMMdd", null).ToString("dd-MM-yyyy");
                    dr["note_dt"] = DateTime.ParseExact(Convert.ToString(dr["note_date"]), "yyyyMMdd", null).ToString("dd-MM-yyyy");
                }
                catch
                {
                    dr["inv_dt"] = "";
                    dr["note_dt"] = "";
                }
                if (Convert.ToString(dr["state_code"]) != Firm.FirmStateCode)
                    dr["supply_type"] = "Inter State";
                else
                    dr["supply_type"] = "Intra State";
                if (Convert.ToString(dr["reason"]).Contains("01-Sales Return"))
                    dr["reason"] = "Sales Return";
                else if (Convert.ToString(dr["reason"]).Contains("04-Correction in Invoice"))
                    dr["reason"] = "Correction in Invoice";
                else
                    dr["reason"] = "Others";
            }

            customerCreditNotes.AcceptChanges();

            if (customerCreditNotes != null)
            {
                var taxableCN = customerCreditNotes.Compute("SUM(taxable_amt)", "gst_rate<>0");
                if (taxableCN != null && taxableCN != DBNull.Value)
                    _custTaxableCNTotal = Convert.ToDecimal(taxableCN);

                var nonTaxableCN = customerCreditNotes.Compute("SUM(taxable_amt)", "gst_rate=0");
                if (nonTaxableCN != null && nonTaxableCN != DBNull.Value)
                    _custNonTaxableCNTotal = Convert.ToDecimal(nonTaxableCN);
            }

            // Only the two supplier sets are merged into the returned table, credit notes first
            // and then debit notes.
            var mergedNotes = new DataSetStockist.CrDrNoteDataTable();
            mergedNotes.Merge(supplierCreditNotes);
            mergedNotes.Merge(supplierDebitNotes);

            // Projects the notes into the column order the Excel sheet and the JSON export rely
            // on. ToTable(false, …) keeps duplicate rows.
            return new DataView(mergedNotes).ToTable(false, "gstin", "note_no", "note_dt", "invoice_no", "inv_dt", "note_type", "supply_type", "reverse_charge", "note_value", "gst_rate", "taxable_amt", "igst", "cgst", "sgst", "cess", "action");
        }

        /// <summary>
        /// Reads one summed value from the first row of the taxable turnover query. No rows, or a
        /// DBNull total, gives 0.
        /// </summary>
        private decimal GetTaxableTurnover(DateTime fromDate, DateTime toDate)
        {
            try
            {
                DataSetStockist.GSTR4_SaleDataTable dtSale = new DataSetStockist.GSTR4_SaleDataTable();
                new DataSetStockistTableAdapters.GSTR4_SaleTableAdapter().Fill_TaxableTurnover(dtSale, fromDate, toDate);
                decimal taxableTurnover = 0;
                if (dtSale != null && dtSale.Rows.Count > 0 && (dtSale.Rows[0]["total_value"] != DBNull.Value))
                    taxableTurnover = Convert.ToDecimal(dtSale.Rows[0]["total_value"]);
                return taxableTurnover;
            }
            catch (Exception ex)
            {
                // A failed query is reported and yields 0, so the export goes on with a zero
                // turnover instead of stopping.
                MessageBox.Show(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Same as GetTaxableTurnover, but using the non-taxable turnover query.
        /// </summary>
        private decimal GetNonTaxableTurnover(DateTime fromDate, DateTime toDate)
        {
            try
            {
                DataSetStockist.GSTR4_SaleDataTable dtSale = new DataSetStockist.GSTR4_SaleDataTable();
                new DataSetStockistTableAdapters.GSTR4_SaleTableAdapter().Fill_NonTaxableTurnover(dtSale, fromDate, toDate);
                decimal nonTaxableTurnover = 0;
                if (dtSale != null && dtSale.Rows.Count > 0 && (dtSale.Rows[0]["total_value"] != DBNull.Value))
                    nonTaxableTurnover = Convert.ToDecimal(dtSale.Rows[0]["total_value"]);
                return nonTaxableTurnover;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Only closes started by the user or by Close() are checked. A close for any other reason,
        /// such as Windows shutting down, is always allowed.
        /// </summary>
        private void GSTR4ExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // The empty branch lets the close proceed. For example, a click on the close box
                // two minutes in, while the export is still running, is cancelled. After three
                // minutes it is allowed even if the export has not finished.
                if (excelLoaded || DateTime.Now - startDateTime > new TimeSpan(0, 3, 0))
                {
                }
                else
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Builds the GSTR-4 object in three parts: b2b grouped by supplier, then invoice, then
        /// item; cdnr grouped by counterparty, then note, then item; and a two-row txos turnover
        /// summary. It serialises the object to saveFilePath. Any failed check shows a warning,
        /// closes the form and returns before anything is written, so a bad invoice number or GSTIN
        /// leaves no file behind.
        /// </summary>
        public void ExportGSTR4JSON(string saveFilePath, UserInputParameters userInputParameters)
        {
            try
            {
                DateTime dateFrom = userInputParameters.Period.FromDate, dateTo = userInputParameters.Period.ToDate;

                var b2bTable = GetB2BDataTable(dateFrom, dateTo);

                DataObjectsGSTR4.GSTR4 g_str_4 = new DataObjectsGSTR4.GSTR4();

                List<DataObjectsGSTR4.b2b> lb2b_rows = new List<DataObjectsGSTR4.b2b>();
                var dv_sup_gstin = new DataView(b2bTable);
                // ToTable(true, …) returns the distinct supplier GSTINs, giving one b2b entry per
                // supplier.
                var dt_sup_gstins = dv_sup_gstin.ToTable(true, "supplier_gstin");

                foreach (DataRow drb2b in dt_sup_gstins.Rows)
                {
                    DataObjectsGSTR4.b2b b2b_row = new DataObjectsGSTR4.b2b();
                    List<DataObjectsGSTR4.inv> linv_rows = new List<DataObjectsGSTR4.inv>();

                    // Quotes are doubled so a GSTIN containing an apostrophe cannot break the
                    // Select filter. The filter always matches at least the row the GSTIN came
                    // from, so CopyToDataTable, which throws on an empty set, always gets rows.
                    var dv_invno = new DataView(b2bTable.Select("supplier_gstin='" + Convert.ToString(drb2b["supplier_gstin"]).Replace("'", "''") + "'").CopyToDataTable());
                    // Distinct over number, date, value and pos gives one inv per invoice of this
                    // supplier.
                    var dt_invoices = dv_invno.ToTable(true, "purch_invoice_no", "invoice_date", "purch_invoice_value", "pos");

                    foreach (DataRow drinv in dt_invoices.Rows)
                    {
                        List<DataObjectsGSTR4.itms> litms_rows = new List<DataObjectsGSTR4.itms>();

                        // Items are selected by supplier and invoice number. Each line row of that
                        // invoice becomes one itms entry.
                        var filteredRows = b2bTable.Select("supplier_gstin='" + Convert.ToString(drb2b["supplier_gstin"]).Replace("'", "''") +
                            "' AND purch_invoice_no='" + Convert.ToString(drinv["purch_invoice_no"]).Replace("'", "''") + "'").CopyToDataTable();

                        // Item numbers restart at 1 for each invoice.
                        int num = 1;
                        foreach (DataRow dritm in filteredRows.Rows)
                        {
                            DataObjectsGSTR4.itm_det itmDet = new DataObjectsGSTR4.itm_det();
                            // txval is rounded first, so the tax amounts below are computed from
                            // the rounded value.
                            itmDet.txval = Math.Round(Convert.ToDecimal(dritm["taxable_amt"]), 2);
                            itmDet.rt = Convert.ToInt32(dritm["gst_rate"]);
                            // pos is the firm's own, so the supplier's state is the first two
                            // characters of its GSTIN. At rt 18 on txval 1000.00: inter-state iamt
                            // is 180.00, intra-state camt and samt are 90.00 each.
                            if (Convert.ToString(drb2b["supplier_gstin"]).Substring(0, 2) != Firm.FirmStateCode)
                            {
                                itmDet.iamt = Math.Round(Convert.ToDecimal(itmDet.rt) * itmDet.txval / 100, 2);
                            }
                            else
                            {
                                itmDet.camt = Math.Round((Convert.ToDecimal(itmDet.rt) / 2) * itmDet.txval / 100, 2);
                                itmDet.samt = itmDet.camt;
                            }
                            // Cess is copied from the row, not computed from the rate.
                            itmDet.csamt = Math.Round(Convert.ToDecimal(dritm["cess"]), 2);

                            DataObjectsGSTR4.itms itms_row = new DataObjectsGSTR4.itms();
                            itms_row.num = num;
                            itms_row.itm_det = itmDet;
                            litms_rows.Add(itms_row);

                            num++;
                        }

                        DataObjectsGSTR4.inv inv_row = new DataObjectsGSTR4.inv();
                        inv_row.inum = Convert.ToString(drinv["purch_invoice_no"]).Trim();
                        // The invoice is checked only after its items are built. A failure stops
                        // the whole export with nothing written.
                        if (!IsInvoiceNoValid(inv_row.inum))
                        {
                            MessageBox.Show("INVALID INVOICE NO: [" + inv_row.inum + "]" + "\n\nAllowed characters: [alphabet], [numeric] and symbols: [/] [-]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }
                        inv_row.idt = Convert.ToString(drinv["invoice_date"]);
                        // An empty date here is the one GetB2BDataTable stores when the purchase
                        // date could not be converted.
                        if (string.IsNullOrWhiteSpace(inv_row.idt))
                        {
                            MessageBox.Show("CHECK INVOICE DATE OF PURCHASE INVOICE NO: " + "\n" + "[" + inv_row.inum, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }
                        inv_row.val = Math.Round(Convert.ToDecimal(drinv["purch_invoice_value"]), 2);
                        // Only the first two characters of pos are kept. pos is the firm's POS set
                        // in GetB2BDataTable, and a value shorter than two characters throws into
                        // the outer catch.
                        inv_row.pos = Convert.ToString(drinv["pos"]).Substring(0, 2);
                        // Reverse charge, invoice type and flag are fixed values for every
                        // invoice, whatever the table columns hold.
                        inv_row.rchrg = "N";
                        inv_row.inv_typ = "R";
                        inv_row.flag = "A";
                        inv_row.itms = litms_rows;
                        linv_rows.Add(inv_row);
                    }

                    b2b_row.ctin = Convert.ToString(drb2b["supplier_gstin"]).Trim();
                    // The supplier GSTIN is checked only after all of that supplier's invoices
                    // have been built, and both checks below must pass before the entry is added.
                    if (!GSTINValidation.IsGSTINValid(b2b_row.ctin))
                    {
                        MessageBox.Show("INVALID GSTIN: " + "\n" + "[" + b2b_row.ctin + "]" + "\n" + "\n" + "Correct all supplier GSTINs before generating JSON.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                        return;
                    }
                    if (b2b_row.ctin == Firm.FirmGSTIN)
                    {
                        MessageBox.Show("INVALID GSTIN: " + "\n" + "[" + b2b_row.ctin + "]" + "\n" + "\n" + "Supplier GSTIN can not be same as your GSTIN.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                        return;
                    }
                    b2b_row.inv = linv_rows;
                    lb2b_rows.Add(b2b_row);
                }

                // Also refreshes the customer note totals that the txos rows below use.
                var cdnrTable = Get_CDNR_5B_DataTable(dateFrom, dateTo);
                List<DataObjectsGSTR4.cdnr> lcdnr_rows = new List<DataObjectsGSTR4.cdnr>();
                var dv_notes = new DataView(cdnrTable);
                var dt_gstins = dv_notes.ToTable(true, "gstin");

                foreach (DataRow drcdnr in dt_gstins.Rows)
                {
                    DataObjectsGSTR4.cdnr cdnr_row = new DataObjectsGSTR4.cdnr();
                    List<DataObjectsGSTR4.nt> lnt_rows = new List<DataObjectsGSTR4.nt>();

                    var dv_nt = new DataView(cdnrTable.Select("gstin='" + Convert.ToString(drcdnr["gstin"]).Replace("'", "''") + "'").CopyToDataTable());
                    // Distinct over these seven columns gives one nt per note of this
                    // counterparty.
                    var dt_notes = dv_nt.ToTable(true, "note_no", "note_dt", "invoice_no", "inv_dt", "note_value", "note_type", "supply_type");

                    foreach (DataRow drnt in dt_notes.Rows)
                    {
                        List<DataObjectsGSTR4.cdnr_itms> lcdnr_itms_rows = new List<DataObjectsGSTR4.cdnr_itms>();

                        // Items are selected by GSTIN and note_no, so each note carries its own lines.
                        var filteredRows = cdnrTable.Select("gstin='" + Convert.ToString(drcdnr["gstin"]).Replace("'", "''") +
                            "' AND note_no='" + Convert.ToString(drnt["note_no"]).Replace("'", "''") + "'").CopyToDataTable();
                        // Item numbers restart at 1 for each note.
                        int num = 1;
                        foreach (DataRow dCdnrItms in filteredRows.Rows)
                        {
                            DataObjectsGSTR4.cdnr_itm_det cdnr_itmDet = new DataObjectsGSTR4.cdnr_itm_det();
                            cdnr_itmDet.txval = Math.Round(Convert.ToDecimal(dCdnrItms["taxable_amt"]), 2);
                            cdnr_itmDet.rt = Convert.ToInt32(dCdnrItms["gst_rate"]);
                            // A missing tax or cess value counts as 0.
                            cdnr_itmDet.iamt = (dCdnrItms["igst"] != DBNull.Value) ? Math.Round(Convert.ToDecimal(dCdnrItms["igst"]), 2) : 0;
                            cdnr_itmDet.samt = (dCdnrItms["sgst"] != DBNull.Value) ? Math.Round(Convert.ToDecimal(dCdnrItms["sgst"]), 2) : 0;
                            // camt takes the sgst value, so the cgst column of the row is not read
                            // here.
                            cdnr_itmDet.camt = cdnr_itmDet.samt;
                            cdnr_itmDet.csamt = (dCdnrItms["cess"] != DBNull.Value) ? Math.Round(Convert.ToDecimal(dCdnrItms["cess"]), 2) : 0;

                            DataObjectsGSTR4.cdnr_itms cdnr_itms_row = new DataObjectsGSTR4.cdnr_itms();
                            cdnr_itms_row.num = num++;
                            cdnr_itms_row.itm_det = cdnr_itmDet;
                            lcdnr_itms_rows.Add(cdnr_itms_row);
                        }

                        DataObjectsGSTR4.nt nt_row = new DataObjectsGSTR4.nt();
                        nt_row.nt_num = Convert.ToString(drnt["note_no"]).Trim();
                        // IsInvoiceNoValid rejects an empty note_no, so the Substring(0, 1)
                        // further down always has a character to take.
                        if (!IsInvoiceNoValid(nt_row.nt_num))
                        {
                            MessageBox.Show("INVALID NOTE NO: [" + nt_row.nt_num + "]" + "\n\nAllowed characters: [alphabet], [numeric] and symbols: [/] [-]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }
                        // Empty when the note date failed to parse in Get_CDNR_5B_DataTable.
                        nt_row.nt_dt = Convert.ToString(drnt["note_dt"]);
                        if (string.IsNullOrWhiteSpace(nt_row.nt_dt))
                        {
                            MessageBox.Show("CHECK DATE OF DEBIT/CREDIT NOTE NO: " + "\n" + "[" + nt_row.nt_num, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }
                        nt_row.inum = Convert.ToString(drnt["invoice_no"]).Trim();
                        if (!IsInvoiceNoValid(nt_row.inum))
                        {
                            MessageBox.Show("INVALID INVOICE NO: [" + nt_row.inum + "]" + "\n\nAllowed characters: [alphabet], [numeric] and symbols: [/] [-]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }
                        // ntty is taken from the first character of the note number.
                        nt_row.ntty = Convert.ToString(drnt["note_no"]).Substring(0, 1);
                        // Any supply_type containing "Inter" maps to INTER. Everything else,
                        // including empty, maps to INTRA.
                        if (Convert.ToString(drnt["supply_type"]).Contains("Inter"))
                            nt_row.sply_ty = "INTER";
                        else
                            nt_row.sply_ty = "INTRA";
                        nt_row.rchrg = "N";
                        // inv_dt is the referenced invoice's date. It is empty whenever either
                        // date of the note failed to parse.
                        nt_row.idt = Convert.ToString(drnt["inv_dt"]);
                        if (string.IsNullOrWhiteSpace(nt_row.idt))
                        {
                            MessageBox.Show("CHECK REFERENCE INVOICE DATE OF DEBIT/CREDIT NOTE NO: " + "\n" + "[" + nt_row.nt_num, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }
                        nt_row.val = Math.Round(Convert.ToDecimal(drnt["note_value"]), 2);
                        nt_row.flag = "A";
                        nt_row.itms = lcdnr_itms_rows;
                        lnt_rows.Add(nt_row);
                    }

                    cdnr_row.ctin = Convert.ToString(drcdnr["gstin"]).Trim();
                    // Same two GSTIN checks as for b2b suppliers, applied after all of this
                    // counterparty's notes have been built.
                    if (!GSTINValidation.IsGSTINValid(cdnr_row.ctin))
                    {
                        MessageBox.Show("INVALID GSTIN: " + "\n" + "[" + cdnr_row.ctin + "]" + "\n" + "\n" + "Correct all supplier GSTINs before generating JSON.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                        return;
                    }
                    if (cdnr_row.ctin == Firm.FirmGSTIN)
                    {
                        MessageBox.Show("INVALID GSTIN: " + "\n" + "[" + cdnr_row.ctin + "]]" + "\n" + "\n" + "Supplier GSTIN can not be same as your GSTIN.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                        return;
                    }
                    cdnr_row.nt = lnt_rows;
                    lcdnr_rows.Add(cdnr_row);
                }

                // Both turnovers are rounded to two places before the customer note totals are
                // applied.
                decimal nonTaxableTurnover = Math.Round(GetNonTaxableTurnover(dateFrom, dateTo), 2);
                decimal taxableTurnover = Math.Round(GetTaxableTurnover(dateFrom, dateTo), 2);
                // Half of a one percent tax on net taxable turnover. For example, net 100000 gives
                // 0.5 × 100000 / 100 = 500.00, which goes to samt and again to camt.
                decimal halfGstAmt = Math.Round((0.5m) * (taxableTurnover - _custTaxableCNTotal + _custTaxableDNTotal) / 100, 2);
                var txos_row = new DataObjectsGSTR4.txos();
                List<DataObjectsGSTR4.txos_itms> ltxos_itms_rows = new List<DataObjectsGSTR4.txos_itms>();
                var txos_itms_row0 = new DataObjectsGSTR4.txos_itms();
                txos_itms_row0.rt = 0;
                // The rate-0 row carries net non-taxable turnover with zero tax.
                txos_itms_row0.trnovr = nonTaxableTurnover - _custNonTaxableCNTotal + _custNonTaxableDNTotal;
                txos_itms_row0.samt = 0;
                txos_itms_row0.camt = 0;
                ltxos_itms_rows.Add(txos_itms_row0);

                var txos_itms_row1 = new DataObjectsGSTR4.txos_itms();
                // The taxable row is filed at rt 1 with the two halves computed above.
                txos_itms_row1.rt = 1;
                txos_itms_row1.trnovr = taxableTurnover - _custTaxableCNTotal + _custTaxableDNTotal;
                txos_itms_row1.samt = halfGstAmt;
                txos_itms_row1.camt = txos_itms_row1.samt;
                ltxos_itms_rows.Add(txos_itms_row1);

                txos_row.itms = ltxos_itms_rows;

                g_str_4.gstin = Firm.FirmGSTIN;
                // The firm GSTIN is checked only after all other sections are built, and a failure
                // still writes nothing.
                if (!GSTINValidation.IsGSTINValid(g_str_4.gstin))
                {
                    MessageBox.Show("Your GSTIN is invalid: [" + Firm.FirmGSTIN + "]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                    return;
                }
                int fpMonth = dateTo.Month, fpYear = dateTo.Year;
                // fp is the two-digit month followed by the four-digit year of the period's end
                // date. The start date plays no part.
                g_str_4.fp = dateTo.ToString("MMyyyy");
                g_str_4.version = "3.2";
                // version and hash are written as fixed text.
                g_str_4.hash = "GSTR4_HASH_VALUE_V3.2";
                g_str_4.b2b = lb2b_rows;
                g_str_4.cdnr = lcdnr_rows;
                g_str_4.txos = txos_row;

                // An empty list serialises as [], and the Replace calls drop "b2b":[] or "cdnr":[]
                // together with the comma after them. The text matches only when a comma follows,
                // so an empty list in last position would stay.
                string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(g_str_4).Replace("\"b2b\":[],", "").Replace("\"cdnr\":[],", "");
                // WriteAllText replaces any existing file at saveFilePath.
                System.IO.File.WriteAllText(saveFilePath, jsonString);
                MessageBox.Show("GSTR-4 JSON File Exported successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    // As in the Excel path, excelLoaded is set before Close so FormClosing lets it
                    // through. A failure to post is swallowed.
                    this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed file write or a Substring on a short value, is
                // shown with its full text, and the form is closed with no file written.
                MessageBox.Show(ex.ToString());
                this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
            }
        }

        /// <summary>
        /// Checks invoice and note numbers before they go into the JSON.
        /// </summary>
        private bool IsInvoiceNoValid(string invNo)
        {
            // Blank or whitespace-only input is rejected before the length and pattern checks.
            if (string.IsNullOrWhiteSpace(invNo))
                return false;
            else if (invNo.Length > 16)
                return false;
            else
            {
                // Only letters, digits, '/' and '-' may appear, and the number must be at most 16
                // characters. For example, "INV/23-001" passes, "INV 001" fails on its space, and
                // a 17-character number fails on length before the pattern is tried.
                System.Text.RegularExpressions.Match m1 = System.Text.RegularExpressions.Regex.Match(invNo, @"^[a-zA-Z0-9/-]*$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (!m1.Success) return false; else return true;
            }
        }
    }
}
