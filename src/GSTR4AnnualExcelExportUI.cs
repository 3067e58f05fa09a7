/*
 * Shows a small progress dialog and, once it appears, runs a GSTR-4 annual export on a background
 * task. The Excel path fills an existing workbook at the save path and leaves Excel open for the
 * user. The JSON path builds the return as objects and writes the serialized text to that path.
 * Both paths first load customer credit and debit note totals into shared fields. They then read
 * B2B purchases and turnover through the data adapters, subtracting credit notes from turnover and
 * adding debit notes. Each path ends by setting excelLoaded on the UI thread and closing, and
 * FormClosing blocks a user close until then, or until three minutes have passed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Reflection;
using System.Text.RegularExpressions;
using Excel = Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using DataObjectsGSTR4;

namespace JalsaVan
{
    public partial class GSTR4AnnualExcelExportUI : Form
    {
        /// <summary>
        /// For the Excel path this is the workbook that is opened, filled and saved in place. For
        /// the JSON path the file at this path is overwritten.
        /// </summary>
        private string savePath;
        private UserInputParameters userInput;
        /// <summary>
        /// Set when the form is shown; FormClosing compares against it to allow a forced close
        /// after three minutes.
        /// </summary>
        private DateTime startDateTime;
        /// <summary>
        /// Only the exact, case-sensitive value "JSON" selects the JSON export; any other value
        /// runs the Excel export.
        /// </summary>
        string _gstr4FileType = "EXCEL";
        /// <summary>
        /// Used when no file type is given, so the form keeps the default EXCEL type and its Excel
        /// caption.
        /// </summary>
        public GSTR4AnnualExcelExportUI(string saveFilePath, UserInputParameters userInputParameters)
        {
            InitializeComponent();
            savePath = saveFilePath;
            userInput = userInputParameters;
        }
        public GSTR4AnnualExcelExportUI(string gstr4fileType, string saveFilePath, UserInputParameters userInputParameters)
        {
            InitializeComponent();
            savePath = saveFilePath;
            userInput = userInputParameters;
            _gstr4FileType = gstr4fileType;
            if (gstr4fileType == "JSON") 
                this.label1.Text = "Preparing GSTR-4 Annual JSON";
        }
        /// <summary>
        /// The work runs on a thread-pool task so the marquee keeps animating. The catch here only
        /// covers starting the task; each export method catches and reports its own errors.
        /// </summary>
        private void GSTR4AnnualExcelExportUI_Shown(object sender, EventArgs e)
        {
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
        /// Shared between the worker task and FormClosing. It is set to true right before every
        /// Close call, so that closing is not cancelled.
        /// </summary>
        bool excelLoaded = false;
        /// <summary>
        /// The four note totals are filled by SetCustomerNoteTotals at the start of each export and
        /// read later by the same export.
        /// </summary>
        decimal _custTaxableDNTotal = 0;
        decimal _custTaxableCNTotal = 0;
        decimal _custNonTaxableDNTotal = 0;
        decimal _custNonTaxableCNTotal = 0;
        public void ExportGSTR4(string saveFilePath, UserInputParameters userInputParameters)
        {
            // Kept outside the try so the catch can quit a hidden Excel instance that was started
            // before the failure.
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkBook;
            Excel._Worksheet xlWorkSheet;
            Excel.Range xlRange = null;
            try
            {
                DateTime fromDate = userInputParameters.Period.FromDate;
                DateTime toDate = userInputParameters.Period.ToDate;
                SetCustomerNoteTotals(fromDate, toDate);
                object misValue = System.Reflection.Missing.Value;
                xlApp = new Excel.Application();
                xlApp.Visible = false;
                // The workbook is opened from saveFilePath rather than created, so the file must
                // already contain the Home, 4A. B2B and 6. Inward outward supplies sheets.
                xlWorkBook = xlApp.Workbooks.Open(saveFilePath, misValue, false, misValue, misValue, misValue,
                    true, misValue, misValue, misValue, misValue, misValue, false, misValue, misValue);
                // Set calculation to happen manually; automatic again before Excel is shown.
                xlApp.Calculation = Excel.XlCalculation.xlCalculationManual;
                xlWorkSheet = (Excel.Worksheet)xlWorkBook.Sheets["Home"];
                xlRange = xlWorkSheet.Range["B7", "B7"];
                // The firm's GSTIN goes into cell B7 of the Home sheet.
                xlRange.Cells[1, 1] = Firm.FirmGSTIN;
                DataTable dataTable4A = GetB2BAnnualDataTable(fromDate, toDate);
                xlWorkSheet = (Excel.Worksheet)xlWorkBook.Sheets["4A. B2B"];
                // Cells are indexed from the range's top-left cell, so table row r goes to sheet
                // row 7+r and column c goes c columns right of B.
                xlRange = xlWorkSheet.Range["B7", "B" + (dataTable4A.Rows.Count + 7)];
                for (int r = 0; r < dataTable4A.Rows.Count; r++)
                {
                    for (int c = 0; c < dataTable4A.Columns.Count; c++)
                    {
                        // Columns 5 to 7 are skipped rather than packed. Later columns keep their
                        // offsets and the three sheet cells are left as they were.
                        if (c == 5 || c == 6 || c == 7) //reverse charge, inv type and export 
                            continue;
                        xlRange.Cells[r + 1, c + 1] = dataTable4A.Rows[r][c];
                    }
                }
                xlWorkSheet = (Excel.Worksheet)xlWorkBook.Sheets["6. Inward outward supplies"];
                xlRange = xlWorkSheet.Range["E7", "E7"];
                // Written as text into E7. For example, a non-taxable turnover of 50000 with 2000
                // of credit notes and 500 of debit notes at rate 0 gives 48500.
                xlRange.Cells[1, 1] = Convert.ToString(GetNonTaxableTurnover(fromDate, toDate) 
                    - _custNonTaxableCNTotal + _custNonTaxableDNTotal); //1.b non taxable turnover
                xlWorkSheet = (Excel.Worksheet)xlWorkBook.Sheets["6. Inward outward supplies"];
                xlRange = xlWorkSheet.Range["E8", "E8"];
                // E8 gets the taxable turnover, adjusted the same way by the notes with a non-zero
                // GST rate.
                xlRange.Cells[1, 1] = Convert.ToString(GetTaxableTurnover(fromDate, toDate)
                     - _custTaxableCNTotal + _custTaxableDNTotal); //2.a Taxable inters state turnover
                xlApp.Calculation = Excel.XlCalculation.xlCalculationAutomatic;
                xlApp.Visible = true;
                // A failed save is reported, but the form still closes and Excel stays open and
                // visible with the filled workbook.
                try { xlApp.ActiveWorkbook.Save(); }
                catch (Exception ex) { MessageBox.Show("Can not save file" + Environment.NewLine + ex.Message); }
                try
                {
                    // The export runs on a worker thread, so closing is marshalled to the UI
                    // thread with BeginInvoke.
                    this.BeginInvoke(new Action(() => {
                        excelLoaded = true;
                        Close();
                    }));
                }
                catch (Exception) { }
                xlWorkSheet = null;
                xlWorkBook = null;
                xlApp = null;
                excelLoaded = true;
            }
            catch (Exception ex)
            {
                // An exception whose text contains both this code and COMException is reported as
                // Excel not being installed. Any other error shows the full exception text.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show(ex.ToString());
                // The export failed before Excel was shown: the hidden instance is quit, its
                // workbook unsaved.
                if (xlApp != null)
                {
                    // DisplayAlerts is turned off so that Quit does not ask whether to save the
                    // half-filled workbook.
                    xlApp.DisplayAlerts = false;
                    xlApp.Quit();
                }
                xlWorkSheet = null;
                xlWorkBook = null;
                xlApp = null;
                this.BeginInvoke(new Action(() => {
                    excelLoaded = true;
                    Close();
                }));
            }
        }
        /// <summary>
        /// Each row's POS is set to the firm's POS. Supply type is Intra-State when the first two
        /// characters of the supplier GSTIN equal the firm's state code. A supplier GSTIN shorter
        /// than two characters throws, which stops the export.
        /// </summary>
        private DataTable GetB2BAnnualDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR4_Annual_PurchaseDataTable dataTable = new DataSetStockist.GSTR4_Annual_PurchaseDataTable();
            DataSetStockistTableAdapters.GSTR4_Annual_PurchaseTableAdapter adapter = new DataSetStockistTableAdapters.GSTR4_Annual_PurchaseTableAdapter();
            adapter.Fill_GSTR4_B2B(dataTable, fromDate, toDate);
            foreach (DataRow row in dataTable.Rows)
            {
                row["POS"] = Firm.FirmPOS;
                row["supply_type"] = Firm.FirmStateCode == Convert.ToString(row["supplier_gstin"]).Substring(0, 2) ? "Intra-State" : "Inter-State";
            }
            // Commits the edits so the table carries no pending row changes.
            dataTable.AcceptChanges();
            return dataTable;
        }
        /// <summary>
        /// The taxable values of the period's customer credit and debit notes, at a GST rate and
        /// at rate 0, summed as GSTR-4 sums them; no note counts as 0.
        /// </summary>
        private void SetCustomerNoteTotals(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.CrDrNoteDataTable creditNotes = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockist.CrDrNoteDataTable debitNotes = new DataSetStockist.CrDrNoteDataTable();
            new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_CreditNote_Cust(creditNotes, fromDate, toDate);
            new DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_DebitNote_Cust(debitNotes, fromDate, toDate);
            // Compute returns DBNull when no row matches the filter. The as-cast then yields null,
            // which becomes 0.
            _custTaxableCNTotal = creditNotes.Compute("SUM(taxable_amt)", "gst_rate<>0") as decimal? ?? 0;
            _custNonTaxableCNTotal = creditNotes.Compute("SUM(taxable_amt)", "gst_rate=0") as decimal? ?? 0;
            _custTaxableDNTotal = debitNotes.Compute("SUM(taxable_amt)", "gst_rate<>0") as decimal? ?? 0;
            _custNonTaxableDNTotal = debitNotes.Compute("SUM(taxable_amt)", "gst_rate=0") as decimal? ?? 0;
        }
        /// <summary>
        /// Only the first row's total_value is used. An empty result or a DBNull value gives 0.
        /// </summary>
        private decimal GetTaxableTurnover(DateTime fromDate, DateTime toDate)
        {
            try
            {
                DataSetStockist.GSTR4_SaleDataTable dataTable = new DataSetStockist.GSTR4_SaleDataTable();
                DataSetStockistTableAdapters.GSTR4_SaleTableAdapter adapter = new DataSetStockistTableAdapters.GSTR4_SaleTableAdapter();
                adapter.Fill_TaxableTurnover(dataTable, fromDate, toDate);
                decimal result = 0;
                if (dataTable != null && dataTable.Rows.Count > 0 && dataTable.Rows[0]["total_value"] != DBNull.Value)
                    result = Convert.ToDecimal(dataTable.Rows[0]["total_value"]);
                return result;
            }
            catch (Exception)
            {
                // A query error goes on to the export, which shows it and stops, so no file is
                // written with a wrong turnover.
                throw;
            }
        }
        /// <summary>
        /// Same as GetTaxableTurnover, but reads Fill_NonTaxableTurnover.
        /// </summary>
        private decimal GetNonTaxableTurnover(DateTime fromDate, DateTime toDate)
        {
            try
            {
                DataSetStockist.GSTR4_SaleDataTable dataTable = new DataSetStockist.GSTR4_SaleDataTable();
                DataSetStockistTableAdapters.GSTR4_SaleTableAdapter adapter = new DataSetStockistTableAdapters.GSTR4_SaleTableAdapter();
                adapter.Fill_NonTaxableTurnover(dataTable, fromDate, toDate);
                decimal result = 0;
                if (dataTable != null && dataTable.Rows.Count > 0 && dataTable.Rows[0]["total_value"] != DBNull.Value)
                    result = Convert.ToDecimal(dataTable.Rows[0]["total_value"]);
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Only user-initiated closes are checked. While the export is unfinished, a close is
        /// cancelled unless more than three minutes have passed since the form was shown.
        /// </summary>
        private void GSTR4ExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (excelLoaded == false)
                {
                    if (DateTime.Now - startDateTime > new TimeSpan(0, 3, 0))
                        return;
                    else
                        e.Cancel = true;
                }
            }
        }
        public void ExportGSTR4JSON(string saveFilePath, UserInputParameters userInputParameters)
        {
            try
            {
                DateTime fromDate = userInputParameters.Period.FromDate;
                DateTime toDate = userInputParameters.Period.ToDate;
                SetCustomerNoteTotals(fromDate, toDate);
                DataTable dataTable4A = GetB2BAnnualDataTable(fromDate, toDate);

                GSTR4 rootobject;
                #region B2B
                //4.A B2B
                List<b2b> b2bObject = new List<b2b>();
                b2b objb2b;
                List<inv> invList;
                inv inv;
                List<itms> itemsList;
                itms itms;
                itm_det itm_det;
                // One entry per distinct supplier GSTIN; each becomes one b2b object.
                DataTable distinctSupplier = new DataView(dataTable4A).ToTable(true, new string[] { "supplier_gstin" });
                foreach (DataRow row in distinctSupplier.Rows)
                {
                    invList = new List<inv>();
                    // Doubling single quotes keeps a GSTIN containing a quote from breaking the
                    // Select filter. Invoices are made distinct on number, date, value and pos
                    // together, so one invoice number with two different values would yield two
                    // inv entries.
                    DataTable allInvoicesWithThisSupplier = new DataView(dataTable4A.Select("supplier_gstin='" + Convert.ToString(row["supplier_gstin"]).Replace("'", "''") + "'")
                        .CopyToDataTable()).ToTable(true, new string[] { "purch_invoice_no", "invoice_date", "purch_invoice_value", "pos" });
                    foreach (DataRow innerRow in allInvoicesWithThisSupplier.Rows)
                    {
                        itemsList = new List<itms>();
                        // Items are matched on supplier and invoice number only, so they include
                        // every row of that invoice number for the supplier.
                        DataTable allItemsViewForThisSupplierInThisInvoice =
                            dataTable4A.Select("supplier_gstin='" + Convert.ToString(row["supplier_gstin"]).Replace("'", "''")
                            + "' AND purch_invoice_no='" + Convert.ToString(innerRow["purch_invoice_no"]).Replace("'", "''") + "'")
                            .CopyToDataTable();
                        // Item numbers restart at 1 in each invoice.
                        int slNo = 1;
                        foreach (DataRow itemRow in allItemsViewForThisSupplierInThisInvoice.Rows)
                        {
                            itm_det = new itm_det();
                            itm_det.txval = Math.Round(Convert.ToDecimal(itemRow["taxable_amt"]), 2);
                            itm_det.rt = Convert.ToInt32(itemRow["gst_rate"]);
                            // When the supplier (the first two characters of its GSTIN, as pos is
                            // the firm's own) is in another state, the full rate goes to IGST.
                            // Otherwise the rate is split equally into CGST and SGST. For example,
                            // rate 18 on 1000 gives iamt 180, or camt 90 plus samt 90.
                            if (Convert.ToString(row["supplier_gstin"]).Substring(0, 2) != Firm.FirmStateCode)
                            {
                                itm_det.iamt = Math.Round((Convert.ToDecimal(itm_det.rt)*itm_det.txval)/100, 2);
                            }
                            else
                            {
                                itm_det.camt = Math.Round((Convert.ToDecimal(itm_det.rt) / 2)*itm_det.txval/100, 2);
                                itm_det.samt = itm_det.camt;
                            }
                            itm_det.csamt = Math.Round(Convert.ToDecimal(itemRow["cess"]), 2);
                            itms = new itms();
                            itms.num = slNo;
                            itms.itm_det = itm_det;
                            itemsList.Add(itms);
                            slNo++;
                        }
                        inv = new inv();
                        inv.inum = Convert.ToString(innerRow["purch_invoice_no"]).Trim();
                        // Validation runs after the invoice's items are built. The first invalid
                        // invoice number aborts the whole export, and no file is written.
                        if (!IsInvoiceNoValid(inv.inum))
                        {
                            MessageBox.Show("INVALID INVOICE NO: [" + inv.inum + "]\n\nAllowed characters: [alphabet], [numeric] and symbols: [/] [-]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => {
                                excelLoaded = true;
                                Close();
                            }));
                            return;
                        }
                        inv.idt = Convert.ToString(innerRow["invoice_date"]);
                        // An invoice date that converts to an empty or blank string also aborts
                        // the export.
                        if (string.IsNullOrWhiteSpace(inv.idt))
                        {
                            MessageBox.Show("CHECK INVOICE DATE OF PURCHASE INVOICE NO: \n[" + inv.inum,
                                "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => {
                                excelLoaded = true;
                                Close();
                            }));
                            return;
                        }
                        inv.val = Math.Round(Convert.ToDecimal(innerRow["purch_invoice_value"]), 2);
                        // Only the first two characters of the pos column are sent.
                        inv.pos = Convert.ToString(innerRow["pos"]).Substring(0, 2);
                        // Reverse charge, invoice type and flag are the same fixed values for
                        // every invoice.
                        inv.rchrg = "N";
                        inv.inv_typ = "R";
                        inv.flag = "A";
                        inv.itms = itemsList;
                        invList.Add(inv);
                    }
                    objb2b = new b2b();
                    objb2b.ctin = Convert.ToString(row["supplier_gstin"]).Trim();
                    // The GSTIN is checked only after all of this supplier's invoices are built.
                    // Failing the check, or matching the firm's own GSTIN, aborts the export.
                    if (!GSTINValidation.IsGSTINValid(objb2b.ctin))
                    {
                        MessageBox.Show("INVALID GSTIN: \n[" + objb2b.ctin + "]\n\nCorrect all supplier GSTINs before generating JSON.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() => {
                            excelLoaded = true;
                            Close();
                        }));
                        return;
                    }

                    if (objb2b.ctin == Firm.FirmGSTIN)
                    {
                        MessageBox.Show("INVALID GSTIN: \n[" + objb2b.ctin + "]\n\nSupplier GSTIN can not be same as your GSTIN.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.BeginInvoke(new Action(() => {
                            excelLoaded = true;
                            Close();
                        }));
                        return;
                    }
                    objb2b.inv = invList;
                    b2bObject.Add(objb2b);
                }
                #endregion
                //6.
                decimal nonTaxTurnoverAmt = Math.Round(GetNonTaxableTurnover(fromDate, toDate), 2);
                decimal interStateTaxableAmt = Math.Round(GetTaxableTurnover(fromDate, toDate), 2);
                // Half of one percent of the adjusted taxable turnover is used for each of CGST
                // and SGST. For example, 100000 minus 5000 of credit notes plus 1000 of debit
                // notes gives 96000, and 0.5 × 96000 / 100 = 480.
                decimal halfGstAmt = Math.Round(0.5m * (interStateTaxableAmt - _custTaxableCNTotal + _custTaxableDNTotal) / 100, 2);
                //Root->outward turnover->items
                txos txos_root = new txos();
                List<txos_itms> itemsList6;
                //  non-taxable turnover
                txos_itms txos_item = new txos_itms();
                // The rate-0 entry carries the adjusted non-taxable turnover, with zero CGST and
                // SGST. The adjusted amount is not rounded again after the note totals are
                // applied.
                txos_item.rt = 0;
                txos_item.trnovr = nonTaxTurnoverAmt - _custNonTaxableCNTotal + _custNonTaxableDNTotal;
                txos_item.samt = 0;
                txos_item.camt = 0;
                itemsList6 = new List<txos_itms>();
                itemsList6.Add(txos_item);
                //  taxable inter-state turnover
                    txos_item = new txos_itms();
                    // The rate-1 entry pairs the adjusted taxable turnover with equal CGST and
                    // SGST amounts from halfGstAmt.
                    txos_item.rt = 1;
                    txos_item.trnovr = interStateTaxableAmt- _custTaxableCNTotal + _custTaxableDNTotal;
                    txos_item.samt = halfGstAmt;
                    txos_item.camt = txos_item.samt;
                    itemsList6.Add(txos_item);

                txos_root.itms = itemsList6;

                #region Rootobject
                rootobject = new GSTR4();
                rootobject.gstin = Firm.FirmGSTIN;
                // The firm's own GSTIN is checked last, after all B2B data and turnover are built.
                // If it fails the check, nothing is written.
                if (!GSTINValidation.IsGSTINValid(rootobject.gstin))
                {
                    MessageBox.Show("Your GSTIN is invalid: [" + Firm.FirmGSTIN + "]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.BeginInvoke(new Action(() => {
                        excelLoaded = true;
                        Close();
                    }));
                    return;
                }
                // The filing period is the two-digit month followed by the four-digit year of the
                // period's end date.
                rootobject.fp =  toDate.ToString("MMyyyy");
                rootobject.version = "3.2";
                rootobject.hash = "GSTR4_HASH_VALUE_V3.2";
                rootobject.b2b = b2bObject;
                rootobject.txos = txos_root;
                string strJSON = JsonConvert.SerializeObject(rootobject);
                // Removes the exact text of an empty b2b or cdnr array followed by a comma, so
                // empty sections are left out of the file.
                strJSON = strJSON.Replace("\"b2b\":[],", "").Replace("\"cdnr\":[],", "");
                // Overwrites any existing file at the path.
                System.IO.File.WriteAllText(saveFilePath, strJSON);
                MessageBox.Show("GSTR-4 JSON File Exported successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.BeginInvoke(new Action(() => {
                        excelLoaded = true;
                        Close();
                    }));
                }
                catch (Exception) { }
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                this.BeginInvoke(new Action(() => {
                    excelLoaded = true;
                    Close();
                }));
            }
        }
        /// <summary>
        /// Rejects a blank number and any number longer than 16 characters. Then it accepts only
        /// letters, digits, / and -. For example, "AB/12-3" passes, while "AB 12" fails because of
        /// the space.
        /// </summary>
        private bool IsInvoiceNoValid(string invNo)
        {
            if (string.IsNullOrWhiteSpace(invNo))
                return false;
            else if (invNo.Length > 16)
                return false;
            string strRegex = @"^[a-zA-Z0-9/-]*$";
            Regex re = new Regex(strRegex, RegexOptions.IgnoreCase);
            Match M = re.Match(invNo);
            if (!M.Success)
                return false;
            else
                return true;
        }
    }
}
