/*
 * Fills a GSTR-2 Excel workbook at a given path with purchase data for a date range while a small
 * wait form is on screen. When the form is first shown it starts ExportGSTR2 on a worker thread.
 * That method opens the workbook in a hidden Excel instance and asks four private builders for
 * DataTables: B2B invoices, supplier credit/debit notes, nil-rated totals and an HSN summary. It
 * writes each table into its named sheet, shows Excel, saves, and closes the form through
 * BeginInvoke. The excelLoaded flag and the start time are shared with the FormClosing handler,
 * which keeps the user from closing the form while the export runs.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// Wait dialog whose only job is to run one export; it owns no Excel objects beyond the single
    /// ExportGSTR2 call.
    /// </summary>
    public class GSTR2ExcelExportUI : Form
    {

        /// <summary>
        /// Path of the workbook to open, fill and save in place, kept from the constructor until
        /// Shown fires.
        /// </summary>
        private string savePath;
        private UserInputParameters userInput;
        /// <summary>
        /// Set when the export starts; FormClosing measures its three-minute window from this
        /// moment.
        /// </summary>
        private DateTime startDateTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only stores the arguments; nothing is exported until the form's Shown event runs.
        /// </summary>
        public GSTR2ExcelExportUI(string saveFilePath,UserInputParameters userInputParameters)
        {
            InitializeComponent();
            savePath = saveFilePath;
            userInput = userInputParameters;
        }

        /// <summary>
        /// Wired in InitializeComponent, so the export starts once, after the wait form is visible.
        /// The try only covers starting the task: errors inside ExportGSTR2 are handled by that
        /// method's own catch, not here.
        /// </summary>
        private void GSTR2ExcelExportUI_Shown(object sender, EventArgs e)
        {
            try
            {
                startDateTime = DateTime.Now;
                Task.Factory.StartNew(() => ExportGSTR2(savePath, userInput));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Stays false until the export ends either way; FormClosing reads it to decide whether a
        /// user close may go through.
        /// </summary>
        private bool excelLoaded = false;

        /// <summary>
        /// Runs off the UI thread, so every change to the form is marshalled back through
        /// BeginInvoke.
        /// </summary>
        public void ExportGSTR2(string saveFilePath, UserInputParameters userInputParameters)
        {
            // Declared outside the try so the catch can still quit a started Excel instance.
            Microsoft.Office.Interop.Excel.Application xlApp = null;
            Workbook xlWorkBook;
            Worksheet xlWorkSheet;
            Range range = null;

            try
            {
                DateTime fromDate = userInputParameters.Period.FromDate;
                DateTime toDate = userInputParameters.Period.ToDate;              
                object misValue = System.Reflection.Missing.Value;

                xlApp = new Microsoft.Office.Interop.Excel.Application();

                xlApp.Visible = false;
                // Opens the workbook read-write (ReadOnly false), ignores a read-only
                // recommendation and keeps it off the recent-files list; a bad path throws into
                // the outer catch.
                xlWorkBook = xlApp.Workbooks.Open(saveFilePath, misValue, false, misValue, misValue, misValue, true, misValue, misValue, misValue, misValue, misValue, false, misValue, misValue);
                // Manual calculation is set before writing cells one at a time, so the template's
                // formulas are not recalculated after each write; automatic again before the show.
                xlApp.Calculation = XlCalculation.xlCalculationManual;

                //B2B
                DataTable b2btable = GetB2BDataTable(fromDate, toDate);
                // Sheets are looked up by name, so a template without a "b2b" sheet throws and
                // ends the whole export in the outer catch.
                xlWorkSheet = (Worksheet)xlWorkBook.Sheets["b2b"];
                // Only the top-left cell A5 matters: Cells[i+1, j+1] is relative to it and may run
                // past the range. With 3 rows and 19 columns, the data fills A5:S7.
                range = xlWorkSheet.Range["A5", "A" + (b2btable.Rows.Count + 5)];
                for (int i = 0; i < b2btable.Rows.Count; i++)
                {
                    for (int j = 0; j < b2btable.Columns.Count; j++)
                    {
                        try
                        {
                            // Column j of the table maps straight to sheet column j+1, so the
                            // order chosen in GetB2BDataTable must match the sheet's column
                            // layout.
                            range.Cells[i + 1, j + 1] = b2btable.Rows[i][j];
                        }
                        catch (Exception ex)
                        {
                            // Column 3 is purch_invoice_date and column 2 is purch_invoice_no. A
                            // COM error carrying that code on a date cell is shown with the bill
                            // number, and the loop goes on with the next cell. Any other error is
                            // rethrown to abort the export.
                            if(j ==3 && Convert.ToString(ex).Contains("0x800A03EC") && Convert.ToString(ex).Contains(".COMException"))
                                MessageBox.Show("Invalid invoice date for bill no: [" + Convert.ToString(b2btable.Rows[i][j-1])+ "]  :\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                throw ex;
                        }
                    }
                }

                //CDNR
                DataTable table2 = Get_CDNR_6C_DataTable(fromDate, toDate);
                xlWorkSheet = (Worksheet)xlWorkBook.Sheets["cdnr"];
                range = xlWorkSheet.Range["A5", "A" + (table2.Rows.Count + 5)];

                for (int i = 0; i < table2.Rows.Count; i++)
                {
                    for (int j = 0; j < table2.Columns.Count; j++)
                    {
                        try
                        {
                            range.Cells[i + 1, j + 1] = table2.Rows[i][j];
                        }
                        catch (Exception ex)
                        {
                            // Column 4 is invoice_date and column 1 is note_no in
                            // Get_CDNR_6C_DataTable's order, so the message names the note, not
                            // the bill.
                            if (j == 4 && Convert.ToString(ex).Contains("0x800A03EC") && Convert.ToString(ex).Contains(".COMException"))
                                MessageBox.Show("Invalid reference invoice date for credit/debit note no: [" + Convert.ToString(table2.Rows[i][1]) + "]  :\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                throw ex;
                        }
                    }
                }

                //EXEMP(NIL) 
                DataTable nilTable = GetNilDataTable(fromDate, toDate);
                xlWorkSheet = (Worksheet)xlWorkBook.Sheets["exemp"];
                // Only C5 and C6 are written: the sum for tax_code 'C' goes to C5 and the sum for
                // every other code to C6.
                range = xlWorkSheet.Range["C5","C6"];
                var nilGST = nilTable.Compute("SUM(purch_invoice_value)", "tax_code='C'");
                var nilNonGST = nilTable.Compute("SUM(purch_invoice_value)", "tax_code<>'C'");
                // Compute returns DBNull when no rows match the filter. Convert.ToString turns it
                // into an empty string, so the cell is left untouched instead of being given a
                // blank.
                if (nilGST != null && !string.IsNullOrWhiteSpace(Convert.ToString(nilGST)))
                    range.Cells[1, 1] = nilGST;
                if (nilNonGST != null && !string.IsNullOrWhiteSpace(Convert.ToString(nilNonGST)))
                    range.Cells[2, 1] = nilNonGST;

                //HSNSUM 
                DataTable table5 = GetHSNDataTable(fromDate, toDate);
                xlWorkSheet = (Worksheet)xlWorkBook.Sheets["hsnsum"];
                range = xlWorkSheet.Range["A5", "A" + (table5.Rows.Count + 5)];
                for (int i = 0; i < table5.Rows.Count; i++)
                {
                    for (int j = 0; j < table5.Columns.Count; j++)
                    {
                        // No per-cell catch here, so any write error in the HSN sheet aborts the
                        // export.
                        range.Cells[i + 1, j + 1] = table5.Rows[i][j];
                    }
                }

                // Restores automatic calculation so the template's formulas compute over all
                // written data before the user sees it.
                xlApp.Calculation = XlCalculation.xlCalculationAutomatic;
                xlApp.Visible = true;
                try
                {
                    // Saves over the opened file. A failed save only warns, and Excel stays open
                    // with the unsaved data.
                    xlApp.ActiveWorkbook.Save();
                }
                catch (Exception exSave)
                {
                    MessageBox.Show("Can not save file" + Environment.NewLine + exSave.Message);
                }

                try
                {
                    // excelLoaded is set before Close() so the FormClosing check lets the close
                    // through. The empty catch ignores a failure to post the close, for example
                    // when the form is already gone.
                    BeginInvoke(new Action(() =>
                    {
                        excelLoaded = true;
                        Close();
                    }));
                }
                catch
                {

                }
                // Only the references are dropped; the visible Excel instance keeps running for
                // the user.
                xlWorkSheet = null;
                xlWorkBook = null;
                xlApp = null;
                excelLoaded = true;
            }
            catch (Exception ex)
            {
                // The exception text is searched for that COM code to choose the friendlier
                // message; every other failure shows the full exception.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.ToString());
                // The export failed before Excel was shown: the hidden instance is quit, its
                // workbook unsaved.
                if (xlApp != null)
                {
                    // Alerts are turned off so Quit does not stop on a save prompt for the
                    // half-written workbook.
                    xlApp.DisplayAlerts = false;
                    xlApp.Quit();
                }
                xlWorkSheet = null;
                xlWorkBook = null;
                xlApp = null;
                // Closes the form on the UI thread even after a failure, so the wait dialog never
                // stays open.
                BeginInvoke(new Action(() =>
                {
                    excelLoaded = true;
                    Close();
                }));
            }
        }

        /// <summary>
        /// Copies each tax amount into its ITC column and overwrites pos with Firm.FirmPOS for
        /// every row. ToTable(false, …) then keeps duplicate rows and returns just these 19 columns
        /// in sheet order.
        /// </summary>
        private DataTable GetB2BDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR2ExcelDataTable gstr2Table = new DataSetStockist.GSTR2ExcelDataTable();
            new JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter().Fill_GSTR2_B2B(gstr2Table, fromDate, toDate);

            gstr2Table.Columns.Add("itc_igst", typeof(decimal));
            gstr2Table.Columns.Add("itc_cgst", typeof(decimal));
            gstr2Table.Columns.Add("itc_sgst", typeof(decimal));
            gstr2Table.Columns.Add("itc_cess", typeof(decimal));

            foreach (DataRow dr in gstr2Table.Rows)
            {                
                dr["pos"] = Firm.FirmPOS;
                dr["itc_igst"] = dr["igst"];
                dr["itc_cgst"] = dr["cgst"];
                dr["itc_sgst"] = dr["sgst"];
                dr["itc_cess"] = dr["cess"];                
            }
            // Commits the edits so the returned table shows no pending row changes.
            gstr2Table.AcceptChanges();

            return new DataView(gstr2Table).ToTable(false, "supplier_gstin", "supplier_name", "purch_invoice_no",
                    "purch_invoice_date", "purch_invoice_value","pos", "reverse_charge", "type", "gst_rate", "taxable_amt",
                    "igst", "cgst", "sgst", "cess", "itc_eligibility", "itc_igst", "itc_cgst", "itc_sgst", "itc_cess");
        }

        /// <summary>
        /// Builds the rows for the cdnr sheet from supplier debit and credit notes, run through the
        /// same tax split. Tax code "C" is treated as inter-state, with tax1_amt as IGST; anything
        /// else is intra-state, with tax1_amt as CGST and tax2_amt as SGST. For example, tax1_amt
        /// 18 with code "C" yields igst 18, cgst 0 and sgst 0.
        /// </summary>
        private DataTable Get_CDNR_6C_DataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.CrDrNoteDataTable debitNotes = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockist.CrDrNoteDataTable creditNotes = new DataSetStockist.CrDrNoteDataTable();
            DataSetStockist.CrDrNoteDataTable gstr2Table = new DataSetStockist.CrDrNoteDataTable();

            new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_DebitNote_Supp(debitNotes, fromDate, toDate);
            new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter().Fill_CreditNote_Supp(creditNotes, fromDate, toDate);

            // Columns are added after Fill, so they start empty and are set for each row in the
            // loop below.
            debitNotes.Columns.Add("itc_eligibility", typeof(string));
            debitNotes.Columns.Add("igst", typeof(decimal));
            debitNotes.Columns.Add("cgst", typeof(decimal));
            debitNotes.Columns.Add("sgst", typeof(decimal));
            debitNotes.Columns.Add("itc_igst", typeof(decimal));
            debitNotes.Columns.Add("itc_cgst", typeof(decimal));
            debitNotes.Columns.Add("itc_sgst", typeof(decimal));
            debitNotes.Columns.Add("itc_cess", typeof(decimal));

            foreach(DataRow dr in debitNotes.Rows)
            {
                dr["itc_eligibility"] = "Inputs";
                if (Convert.ToString(dr["tax_code"]) == "C")
                {
                    dr["supply_type"] = "Inter State";
                    dr["igst"] = dr["tax1_amt"];
                    dr["cgst"] = 0;
                    dr["sgst"] = 0;
                }
                else
                {
                    dr["supply_type"] = "Intra State";
                    dr["igst"] = 0;
                    dr["cgst"] = dr["tax1_amt"];
                    dr["sgst"] = dr["tax2_amt"];
                }
                // The ITC columns repeat the tax amounts just chosen, so they must be set after
                // the IGST/CGST/SGST branch.
                dr["itc_igst"] = dr["igst"];
                dr["itc_cgst"] = dr["cgst"];
                dr["itc_sgst"] = dr["sgst"];
                dr["itc_cess"] = dr["cess"];
            }
            debitNotes.AcceptChanges();

            creditNotes.Columns.Add("itc_eligibility", typeof(string));
            creditNotes.Columns.Add("igst", typeof(decimal));
            creditNotes.Columns.Add("cgst", typeof(decimal));
            creditNotes.Columns.Add("sgst", typeof(decimal));
            creditNotes.Columns.Add("itc_igst", typeof(decimal));
            creditNotes.Columns.Add("itc_cgst", typeof(decimal));
            creditNotes.Columns.Add("itc_sgst", typeof(decimal));
            creditNotes.Columns.Add("itc_cess", typeof(decimal));

            foreach (DataRow dr in creditNotes.Rows)
            {
                dr["itc_eligibility"] = "Inputs";
                if (Convert.ToString(dr["tax_code"]) == "C")
                {
                    dr["supply_type"] = "Inter State";
                    dr["igst"] = dr["tax1_amt"];
                    dr["cgst"] = 0;
                    dr["sgst"] = 0;
                }
                else
                {
                    dr["supply_type"] = "Intra State";
                    dr["igst"] = 0;
                    dr["cgst"] = dr["tax1_amt"];
                    dr["sgst"] = dr["tax2_amt"];
                }
                dr["itc_igst"] = dr["igst"];
                dr["itc_cgst"] = dr["cgst"];
                dr["itc_sgst"] = dr["sgst"];
                dr["itc_cess"] = dr["cess"];
            }
            creditNotes.AcceptChanges();

            // Merge adds the extra columns to gstr2Table, which lacks them.
            gstr2Table.Merge(debitNotes);
            gstr2Table.Merge(creditNotes);
            // The dates come as yyyyMMdd text; they are written as dates, as GSTR-1 writes its notes.
            // A note with no bill keeps its blank invoice date.
            foreach (DataRow dr in gstr2Table.Rows)
            {
                // ParseExact throws on a note_date that is not exactly eight yyyyMMdd digits; the
                // error reaches ExportGSTR2's outer catch and Excel is quit. The null provider
                // means the month abbreviation follows the current culture.
                dr["note_date"] = DateTime.ParseExact(Convert.ToString(dr["note_date"]), "yyyyMMdd", null).ToString("dd-MMM-yyyy");
                if (Convert.ToString(dr["invoice_date"]).Trim() != "")
                    dr["invoice_date"] = DateTime.ParseExact(Convert.ToString(dr["invoice_date"]), "yyyyMMdd", null).ToString("dd-MMM-yyyy");
            }
   

            // Column positions here fix the sheet columns and the indexes 1 and 4 used by the
            // error message in ExportGSTR2.
            return new DataView(gstr2Table).ToTable(false, "gstin", "note_no", "note_date",
                "invoice_no", "invoice_date", "pre_gst", "note_type",
                "reason", "supply_type", "note_value", "gst_rate", "taxable_amt", 
                "igst", "cgst", "sgst", "cess", "itc_eligibility", "itc_igst", "itc_cgst", 
                "itc_sgst", "itc_cess");
        }

        /// <summary>
        /// Returns only tax_code and purch_invoice_value, the two columns the exemp sums need.
        /// </summary>
        private DataTable GetNilDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR2ExcelDataTable nilTable = new DataSetStockist.GSTR2ExcelDataTable();
            new JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter().Fill_GSTR2_Nil(nilTable, fromDate, toDate);

            return new DataView(nilTable).ToTable(
                false, "tax_code", "purch_invoice_value");
        }

        /// <summary>
        /// The ten columns are written in this order from column A of the hsnsum sheet.
        /// </summary>
        private DataTable GetHSNDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR2ExcelDataTable GSTR1_HSN_Table = new DataSetStockist.GSTR2ExcelDataTable();
            new JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter().Fill_GSTR2_HSN(GSTR1_HSN_Table, fromDate, toDate);

            return new DataView(GSTR1_HSN_Table).ToTable(false, "hsn", "description", "uqc", "total_qty",
                               "net_amt", "taxable_amt", "igst", "sgst", "cgst", "cess");
        }

        /// <summary>
        /// A user close is cancelled while the export has not finished and less than three minutes
        /// have passed since it started; after that the form can be closed even if Excel is still
        /// working.
        /// </summary>
        private void GSTR2ExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if(!excelLoaded && DateTime.Now - startDateTime <= new TimeSpan(0,3,0))
                {
                    e.Cancel = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a title label, a "Please wait" label and a marquee progress bar, and wires the
        /// FormClosing and Shown handlers that drive the export.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSTR2ExcelExportUI));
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
            this.tableLayoutPanel1.TabIndex = 1;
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
            this.label1.Location = new System.Drawing.Point(178, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(276, 26);
            this.label1.TabIndex = 1;
            this.label1.Text = "Preparing GSTR-2 Excel";
            // 
            // GSTR2ExcelExportUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(632, 153);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GSTR2ExcelExportUI";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GSTR2ExcelExportUI_FormClosing);
            this.Shown += new System.EventHandler(this.GSTR2ExcelExportUI_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
