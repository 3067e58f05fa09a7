/*
 * Shows a small wait dialog while a background task opens an existing Excel workbook at the given
 * path, fills cells on its "Home", "Pt II" and "Pt III" sheets with figures queried for the chosen
 * period, saves it and leaves Excel open and visible. The Shown handler records the start time and
 * starts ExportGSTR9A on a thread-pool task. That method first runs Get_CDNR_5B_DataTable, which
 * sets the four customer note total fields, and then reads turnover figures that are adjusted by
 * those totals, so this order of calls matters. On success or failure the task posts back to the
 * UI thread to set excelLoaded and close the form. FormClosing cancels user closes until
 * excelLoaded is set or three minutes have passed.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace JalsaVan
{
    public class GSTR9AExcelExportUI : Form
    {
        /// <summary>
        /// Path of the workbook that is opened in place and later saved over.
        /// </summary>
        private string savePath;
        private UserInputParameters userInput;
        /// <summary>
        /// Set once the export has finished or failed; FormClosing reads it to decide whether a
        /// close may go through. It is written from the background task and from the UI thread.
        /// </summary>
        private bool excelLoaded = false;
        /// <summary>
        /// The four note totals are set only by Get_CDNR_5B_DataTable and stay 0 when a query sum
        /// comes back as DBNull. They adjust the turnover written to "Pt II".
        /// </summary>
        private decimal _custTaxableDNTotal = 0;
        private decimal _custTaxableCNTotal = 0;
        private decimal _custNonTaxableDNTotal = 0;
        private decimal _custNonTaxableCNTotal = 0;

        /// <summary>
        /// Moment the export was started; FormClosing measures the three-minute limit from it.
        /// </summary>
        DateTime startDateTime;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Only stores the arguments; no work starts until the form is shown.
        /// </summary>
        public GSTR9AExcelExportUI(string saveFilePath, UserInputParameters userInputParameters)
        {
            InitializeComponent();

            savePath = saveFilePath;
            userInput = userInputParameters;
        }

        /// <summary>
        /// Shown fires after the form is first displayed, so the wait dialog is on screen before
        /// the work begins. The try covers only starting the task; exceptions inside ExportGSTR9A
        /// are handled there.
        /// </summary>
        private void GSTR9AExcelExportUI_Shown(object sender, EventArgs e)
        {
            try
            {
                startDateTime = DateTime.Now;
                System.Threading.Tasks.Task.Factory.StartNew(() => ExportGSTR9A(savePath, userInput));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Runs on the background task and drives Excel through COM interop, writing fixed cells on
        /// three named sheets. MessageBox is called from this thread, and any exception that
        /// reaches the outer catch still ends in the form being closed.
        /// </summary>
        public void ExportGSTR9A(string saveFilePath, UserInputParameters userInputParameters)
        {
            Excel.Application Oexcel = null;
            Excel.Workbook Owb;
            Excel.Worksheet Owksht;
            Excel.Range Orng = null;
            try
            {
                var FromDate = userInputParameters.Period.FromDate;
                var ToDate = userInputParameters.Period.ToDate;

                // Type.Missing is passed for optional COM parameters so that Excel applies its own
                // defaults.
                Object Omissing = Type.Missing;
                Oexcel = new Excel.Application();
                Oexcel.Visible = false;

                // In parameter order, the explicit values open the file writable (ReadOnly false),
                // ignore a read-only recommendation (true) and keep it off the recent-files list
                // (AddToMru false).
                Owb = Oexcel.Workbooks.Open(saveFilePath, Omissing, false, Omissing, Omissing, Omissing, true, Omissing, Omissing, Omissing, Omissing, Omissing, false, Omissing, Omissing);

                // Manual calculation stops Excel from recalculating after every cell written
                // below; it is automatic again before Excel is shown.
                Oexcel.Calculation = Excel.XlCalculation.xlCalculationManual;

                // The returned table is discarded; the call is made for the four customer note
                // totals it sets, which are read at the turnover lines below.
                Get_CDNR_5B_DataTable(FromDate, ToDate);

                Owksht = (Excel.Worksheet)Owb.Sheets["Home"];
                // Cells[row, col] counts from the range's top-left cell A1, so Cells[6, 2] is B6
                // and Cells[6, 3] is C6.
                Orng = Owksht.Range["A1", "C10"];
                Orng.Cells[6, 2] = Firm.FirmGSTIN;
                // The year label comes from the first four characters of FirmYear; for example
                // "2019…" gives "2019-20". A year outside 2017–2020 leaves C6 as it was. A
                // FirmYear shorter than four characters makes Substring throw, which the outer
                // catch reports.
                if (Firm.FirmYear.Substring(0, 4) == "2017")
                    Orng.Cells[6, 3] = "2017-18";
                else if (Firm.FirmYear.Substring(0, 4) == "2018")
                    Orng.Cells[6, 3] = "2018-19";
                else if (Firm.FirmYear.Substring(0, 4) == "2019")
                    Orng.Cells[6, 3] = "2019-20";
                else if (Firm.FirmYear.Substring(0, 4) == "2020")
                    Orng.Cells[6, 3] = "2020-21";

                Owksht = (Excel.Worksheet)Owb.Sheets["Pt II"];
                // Relative to A1, Cells[8, 5] is E8, Cells[11, 5] is E11 and Cells[22, 4..8] is
                // D22 to H22.
                Orng = Owksht.Range["A1", "K24"];

                decimal TurnOver = 0;
                // Worked example: taxable turnover 100000, customer credit notes 5000 and customer
                // debit notes 2000 give 100000 − 5000 + 2000 = 97000 in E8.
                TurnOver = GetTaxableTurnover(FromDate, ToDate) - _custTaxableCNTotal + _custTaxableDNTotal;
                Orng.Cells[8, 5] = TurnOver;

                decimal NonTaxableTurnOver = 0;
                NonTaxableTurnOver = GetNonTaxableTurnover(FromDate, ToDate) - _custNonTaxableCNTotal + _custNonTaxableDNTotal;
                Orng.Cells[11, 5] = NonTaxableTurnOver;

                var B2BTable = GetPurchaseB2B(FromDate, ToDate);
                // An empty filter sums every row; Compute returns DBNull when there are no rows,
                // and the writes below turn that into 0.
                var taxable = B2BTable.Compute("SUM(taxable_amt)", "");
                var cgst = B2BTable.Compute("SUM(cgst)", "");
                // The cell F22 is filled from the same CGST sum that goes to E22.
                var sgst = cgst;
                var igst = B2BTable.Compute("SUM(igst)", "");
                var cess = B2BTable.Compute("SUM(cess)", "");
                Orng.Cells[22, 4] = taxable == DBNull.Value ? 0 : Convert.ToDecimal(taxable);
                Orng.Cells[22, 5] = cgst == DBNull.Value ? 0 : Convert.ToDecimal(cgst);
                Orng.Cells[22, 6] = sgst == DBNull.Value ? 0 : Convert.ToDecimal(sgst);
                Orng.Cells[22, 7] = igst == DBNull.Value ? 0 : Convert.ToDecimal(igst);
                Orng.Cells[22, 8] = cess == DBNull.Value ? 0 : Convert.ToDecimal(cess);

                Owksht = (Excel.Worksheet)Owb.Sheets["Pt III"];
                Orng = Owksht.Range["A1", "H14"];

                // D8 and D9 each get 0.5% of the adjusted taxable turnover; with 97000 each cell
                // gets 485. Convert.ToDecimal(0.5) keeps the arithmetic in decimal.
                Orng.Cells[8, 4] = TurnOver * Convert.ToDecimal(0.5) / 100;
                Orng.Cells[9, 4] = TurnOver * Convert.ToDecimal(0.5) / 100;

                // Automatic calculation is restored before Excel is shown, so the sheet's formulas
                // pick up the values written above.
                Oexcel.Calculation = Excel.XlCalculation.xlCalculationAutomatic;
                Oexcel.Visible = true;
                try
                {
                    // Saves over the file at savePath. A failure only shows a message; the form
                    // still closes and Excel stays open with the unsaved values.
                    Oexcel.ActiveWorkbook.Save();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Can not save file" + Environment.NewLine + ex.Message);
                }
                try
                {
                    // BeginInvoke runs the close on the UI thread, which owns the form. A Close()
                    // call reaches FormClosing as UserClosing, so excelLoaded is set first;
                    // otherwise that handler would cancel the close.
                    this.BeginInvoke((Action)(() =>
                    {
                        this.excelLoaded = true;
                        this.Close();
                    }));
                }
                catch
                {

                }

                // Drops these references to the COM objects; Excel itself stays running and
                // visible for the user.
                Owksht = null;
                Owb = null;
                Oexcel = null;
                excelLoaded = true;
            }
            catch (Exception ex)
            {
                // The exception text is matched against two pairs of substrings to choose a
                // shorter message; any other failure shows the full exception text.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (Convert.ToString(ex).Contains("0x80004005") && Convert.ToString(ex).Contains("Column"))
                    MessageBox.Show("Please run SOFTWARE UPDATE in UTILITY menu before generating report.\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.ToString());
                // If Excel was started, it is shown with what was filled so far.
                if (Oexcel != null)
                    Oexcel.Visible = true;
                // Same close path as on success, so the dialog does not stay open after a failure.
                Owksht = null;
                Owb = null;
                Oexcel = null;
                this.BeginInvoke((Action)(() =>
                {
                    this.excelLoaded = true;
                    this.Close();
                }));
            }
        }

        /// <summary>
        /// Loads four note sets for the period: supplier debit, supplier credit, customer debit and
        /// customer credit notes. Each row gets fixed flag values, dates reformatted as dd-MM-yyyy,
        /// a supply type found by comparing its state code with the firm's, and a reason reduced to
        /// one of three labels. The customer sets are summed by gst_rate into the four total
        /// fields. The supplier sets are merged and returned as a table with a fixed column order.
        /// </summary>
        private DataTable Get_CDNR_5B_DataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.CrDrNoteDataTable drDataTable = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockistTableAdapters.CrDrNoteTableAdapter drTableAdapter = new DataSetStockistTableAdapters.CrDrNoteTableAdapter();
            drTableAdapter.Fill_DebitNote_Supp(drDataTable, fromDate, toDate);

            // Added columns start as DBNull. The supplier tables also get an "action" column,
            // which the final projection needs.
            drDataTable.Columns.Add(new DataColumn("inv_dt", typeof(string)));
            drDataTable.Columns.Add(new DataColumn("note_dt", typeof(string)));
            drDataTable.Columns.Add(new DataColumn("igst", typeof(decimal)));
            drDataTable.Columns.Add(new DataColumn("cgst", typeof(decimal)));
            drDataTable.Columns.Add(new DataColumn("sgst", typeof(decimal)));
            drDataTable.Columns.Add(new DataColumn("action", typeof(string)));
            foreach (DataRow row in drDataTable.Rows)
            {
                row["reverse_charge"] = "No";
                row["note_type"] = "Debit Note";
                row["pre_gst"] = "No";
                row["action"] = "Add";
                // If either date fails to convert, for example a DBNull value that makes
                // Convert.ToDateTime throw, both strings are blanked. This holds even when the
                // invoice date alone had converted.
                try
                {
                    row["inv_dt"] = Convert.ToDateTime(row["invoice_date"]).ToString("dd-MM-yyyy");
                    row["note_dt"] = Convert.ToDateTime(row["note_date"]).ToString("dd-MM-yyyy");
                }
                catch
                {
                    row["inv_dt"] = "";
                    row["note_dt"] = "";
                }
                // The comparison is made on strings, so for example a state code "7" against a
                // firm code "07" counts as Inter State.
                if (Convert.ToString(row["state_code"]) != Firm.FirmStateCode)
                    row["supply_type"] = "Inter State";
                else
                    row["supply_type"] = "Intra State";
                // The reason is matched by substring, and "01-Sales Return" is checked first. Any
                // text matching neither value becomes "Others", and that includes an empty reason.
                if (Convert.ToString(row["reason"]).Contains("01-Sales Return"))
                    row["reason"] = "Sales Return";
                else if (Convert.ToString(row["reason"]).Contains("04-Correction in Invoice"))
                    row["reason"] = "Correction in Invoice";
                else
                    row["reason"] = "Others";
            }
            // Commits the edits so that the rows carry no pending changes into the Merge below.
            drDataTable.AcceptChanges();

            DataSetStockist.CrDrNoteDataTable crDataTable = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockistTableAdapters.CrDrNoteTableAdapter crTableAdapter = new DataSetStockistTableAdapters.CrDrNoteTableAdapter();
            crTableAdapter.Fill_CreditNote_Supp(crDataTable, fromDate, toDate);

            crDataTable.Columns.Add(new DataColumn("inv_dt", typeof(string)));
            crDataTable.Columns.Add(new DataColumn("note_dt", typeof(string)));
            crDataTable.Columns.Add(new DataColumn("igst", typeof(decimal)));
            crDataTable.Columns.Add(new DataColumn("cgst", typeof(decimal)));
            crDataTable.Columns.Add(new DataColumn("sgst", typeof(decimal)));
            crDataTable.Columns.Add(new DataColumn("action", typeof(string)));
            foreach (DataRow row in crDataTable.Rows)
            {
                row["reverse_charge"] = "No";
                row["note_type"] = "Credit Note";
                row["pre_gst"] = "No";
                row["action"] = "Add";
                try
                {
                    row["inv_dt"] = Convert.ToDateTime(row["invoice_date"]).ToString("dd-MM-yyyy");
                    row["note_dt"] = Convert.ToDateTime(row["note_date"]).ToString("dd-MM-yyyy");
                }
                catch
                {
                    row["inv_dt"] = "";
                    row["note_dt"] = "";
                }
                if (Convert.ToString(row["state_code"]) != Firm.FirmStateCode)
                    row["supply_type"] = "Inter State";
                else
                    row["supply_type"] = "Intra State";
                if (Convert.ToString(row["reason"]).Contains("01-Sales Return"))
                    row["reason"] = "Sales Return";
                else if (Convert.ToString(row["reason"]).Contains("04-Correction in Invoice"))
                    row["reason"] = "Correction in Invoice";
                else
                    row["reason"] = "Others";
            }
            crDataTable.AcceptChanges();

            DataSetStockist.CrDrNoteDataTable drDataTable_Cust = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockistTableAdapters.CrDrNoteTableAdapter drTableAdapter_Cust = new DataSetStockistTableAdapters.CrDrNoteTableAdapter();
            drTableAdapter_Cust.Fill_DebitNote_Cust(drDataTable_Cust, fromDate, toDate);

            drDataTable_Cust.Columns.Add(new DataColumn("inv_dt", typeof(string)));
            drDataTable_Cust.Columns.Add(new DataColumn("note_dt", typeof(string)));
            drDataTable_Cust.Columns.Add(new DataColumn("igst", typeof(decimal)));
            drDataTable_Cust.Columns.Add(new DataColumn("cgst", typeof(decimal)));
            drDataTable_Cust.Columns.Add(new DataColumn("sgst", typeof(decimal)));
            // Customer notes get the same row clean-up except for "action", because these tables
            // are only summed and never projected.
            foreach (DataRow row in drDataTable_Cust.Rows)
            {
                row["reverse_charge"] = "No";
                row["note_type"] = "Debit Note";
                row["pre_gst"] = "No";
                try
                {
                    row["inv_dt"] = Convert.ToDateTime(row["invoice_date"]).ToString("dd-MM-yyyy");
                    row["note_dt"] = Convert.ToDateTime(row["note_date"]).ToString("dd-MM-yyyy");
                }
                catch
                {
                    row["inv_dt"] = "";
                    row["note_dt"] = "";
                }
                if (Convert.ToString(row["state_code"]) != Firm.FirmStateCode)
                    row["supply_type"] = "Inter State";
                else
                    row["supply_type"] = "Intra State";
                if (Convert.ToString(row["reason"]).Contains("01-Sales Return"))
                    row["reason"] = "Sales Return";
                else if (Convert.ToString(row["reason"]).Contains("04-Correction in Invoice"))
                    row["reason"] = "Correction in Invoice";
                else
                    row["reason"] = "Others";
            }
            drDataTable_Cust.AcceptChanges();

            if (drDataTable_Cust != null)
            {
                // Worked example: customer debit notes at rate 12 with taxable 3000 and at rate 0
                // with taxable 500 give _custTaxableDNTotal 3000 and _custNonTaxableDNTotal 500.
                var taxableDN = drDataTable_Cust.Compute("SUM(taxable_amt)", "gst_rate<>0");
                if (taxableDN != null && taxableDN != DBNull.Value)
                    _custTaxableDNTotal = Convert.ToDecimal(taxableDN);
                var nonTaxableDN = drDataTable_Cust.Compute("SUM(taxable_amt)", "gst_rate=0");
                if (nonTaxableDN != null && nonTaxableDN != DBNull.Value)
                    _custNonTaxableDNTotal = Convert.ToDecimal(nonTaxableDN);
            }

            DataSetStockist.CrDrNoteDataTable crDataTable_Cust = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockistTableAdapters.CrDrNoteTableAdapter crTableAdapter_Cust = new DataSetStockistTableAdapters.CrDrNoteTableAdapter();
            crTableAdapter_Cust.Fill_CreditNote_Cust(crDataTable_Cust, fromDate, toDate);

            crDataTable_Cust.Columns.Add(new DataColumn("inv_dt", typeof(string)));
            crDataTable_Cust.Columns.Add(new DataColumn("note_dt", typeof(string)));
            crDataTable_Cust.Columns.Add(new DataColumn("igst", typeof(decimal)));
            crDataTable_Cust.Columns.Add(new DataColumn("cgst", typeof(decimal)));
            crDataTable_Cust.Columns.Add(new DataColumn("sgst", typeof(decimal)));
            foreach (DataRow row in crDataTable_Cust.Rows)
            {
                row["reverse_charge"] = "No";
                row["note_type"] = "Credit Note";
                row["pre_gst"] = "No";
                try
                {
                    row["inv_dt"] = Convert.ToDateTime(row["invoice_date"]).ToString("dd-MM-yyyy");
                    row["note_dt"] = Convert.ToDateTime(row["note_date"]).ToString("dd-MM-yyyy");
                }
                catch
                {
                    row["inv_dt"] = "";
                    row["note_dt"] = "";
                }
                if (Convert.ToString(row["state_code"]) != Firm.FirmStateCode)
                    row["supply_type"] = "Inter State";
                else
                    row["supply_type"] = "Intra State";
                if (Convert.ToString(row["reason"]).Contains("01-Sales Return"))
                    row["reason"] = "Sales Return";
                else if (Convert.ToString(row["reason"]).Contains("04-Correction in Invoice"))
                    row["reason"] = "Correction in Invoice";
                else
                    row["reason"] = "Others";
            }
            crDataTable_Cust.AcceptChanges();

            if (crDataTable_Cust != null)
            {
                // Same split as for debit notes: rows at a non-zero rate count as taxable, rows at
                // rate zero as non-taxable.
                var taxableCN = crDataTable_Cust.Compute("SUM(taxable_amt)", "gst_rate<>0");
                if (taxableCN != null && taxableCN != DBNull.Value)
                    _custTaxableCNTotal = Convert.ToDecimal(taxableCN);
                var nonTaxableCN = crDataTable_Cust.Compute("SUM(taxable_amt)", "gst_rate=0");
                if (nonTaxableCN != null && nonTaxableCN != DBNull.Value)
                    _custNonTaxableCNTotal = Convert.ToDecimal(nonTaxableCN);
            }

            DataSetStockist.CrDrNoteDataTable drDataTableExcel = new DataSetStockist.CrDrNoteDataTable();
            // Credit-note rows are merged first, then debit-note rows, into one typed table.
            drDataTableExcel.Merge(crDataTable);
            drDataTableExcel.Merge(drDataTable);

            // ToTable with distinct set to false keeps duplicate rows and returns a new table with
            // only the listed columns, in this order.
            return drDataTableExcel.AsDataView().ToTable(false, "gstin", "note_no", "note_dt", "invoice_no",
                        "inv_dt", "note_type", "supply_type", "reverse_charge", "note_value",
                        "gst_rate", "taxable_amt", "igst", "cgst", "sgst", "cess", "action");
        }

        /// <summary>
        /// Returns total_value from the first row, or 0 when there are no rows or the value is
        /// DBNull. On any exception it shows the error and returns 0, so the export goes on with
        /// zero turnover.
        /// </summary>
        private decimal GetTaxableTurnover(DateTime fromDate, DateTime toDate)
        {
            try
            {
                DataSetStockist.GSTR4_SaleDataTable tempDataTable = new DataSetStockist.GSTR4_SaleDataTable();
                DataSetStockistTableAdapters.GSTR4_SaleTableAdapter tableAdapter = new DataSetStockistTableAdapters.GSTR4_SaleTableAdapter();
                tableAdapter.Fill_TaxableTurnover(tempDataTable, fromDate, toDate);
                decimal turnover = 0;
                if (tempDataTable != null && tempDataTable.Rows.Count > 0 && tempDataTable.Rows[0]["total_value"] != DBNull.Value)
                    turnover = Convert.ToDecimal(tempDataTable.Rows[0]["total_value"]);
                return turnover;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Works like GetTaxableTurnover but fills from the non-taxable turnover query, with the
        /// same rules for no rows, DBNull and errors.
        /// </summary>
        private decimal GetNonTaxableTurnover(DateTime fromDate, DateTime toDate)
        {
            try
            {
                DataSetStockist.GSTR4_SaleDataTable tempDataTable = new DataSetStockist.GSTR4_SaleDataTable();
                DataSetStockistTableAdapters.GSTR4_SaleTableAdapter tableAdapter = new DataSetStockistTableAdapters.GSTR4_SaleTableAdapter();
                tableAdapter.Fill_NonTaxableTurnover(tempDataTable, fromDate, toDate);
                decimal turnover = 0;
                if (tempDataTable != null && tempDataTable.Rows.Count > 0 && tempDataTable.Rows[0]["total_value"] != DBNull.Value)
                    turnover = Convert.ToDecimal(tempDataTable.Rows[0]["total_value"]);
                return turnover;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Projects the purchase rows to the five amount columns summed in ExportGSTR9A; exceptions
        /// here go on to its outer catch.
        /// </summary>
        private DataTable GetPurchaseB2B(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR4_PurchaseDataTable tempDataTable = new DataSetStockist.GSTR4_PurchaseDataTable();
            DataSetStockistTableAdapters.GSTR4_PurchaseTableAdapter tableAdapter = new DataSetStockistTableAdapters.GSTR4_PurchaseTableAdapter();
            tableAdapter.Fill_GSTR9A_Purchase_B2B(tempDataTable, fromDate, toDate);

            return tempDataTable.AsDataView().ToTable(false, "taxable_amt", "igst", "cgst", "sgst", "cess");
        }

        /// <summary>
        /// Only user closes are checked; closes for any other reason pass. Example: a close clicked
        /// one minute in is cancelled, while one clicked after three minutes goes through even if
        /// the export is still running.
        /// </summary>
        private void GSTR9AExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (excelLoaded)
                    return;

                if ((DateTime.Now - startDateTime) > new TimeSpan(0, 3, 0))
                    return;

                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Disposes designer components, then lets the base Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSTR9AExcelExportUI));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.progressBar1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(632, 153);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(234, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(164, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Please wait...";
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar1.Location = new System.Drawing.Point(0, 122);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(0);
            this.progressBar1.MarqueeAnimationSpeed = 10;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(632, 31);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Consolas", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(172, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 26);
            this.label1.TabIndex = 1;
            this.label1.Text = "Preparing GSTR-9A Excel";
            // 
            // GSTR9AExcelExportUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(632, 153);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GSTR9AExcelExportUI";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GSTR9AExcelExportUI_FormClosing);
            this.Shown += new System.EventHandler(this.GSTR9AExcelExportUI_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
