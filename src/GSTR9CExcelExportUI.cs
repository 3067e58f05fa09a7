/*
 * Fills a GSTR-9C Excel workbook from data tables loaded by table adapters, while a small wait
 * form stays on screen. When the form is first shown, it records the start time and runs
 * ExportGSTR9C on a thread-pool task. That method opens the workbook at the given path through
 * Excel COM automation, sums columns of the period's tables and writes the results into fixed
 * cells on sheets looked up by name. Totals built for sheet PT II (5) are reused on PT II (7) and
 * PT III (9), so that block must run first. Afterwards the task shows Excel and queues Close on
 * the UI thread, setting excelLoaded first, because FormClosing otherwise blocks user closes for
 * three minutes.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// Wait form with a title, a label and a marquee progress bar. It holds the inputs for one
    /// export and asks to close itself through BeginInvoke once the export ends, whether it
    /// succeeded or failed.
    /// </summary>
    public class GSTR9CExcelExportUI : Form
    {
        /// <summary>
        /// Path of an existing workbook that Workbooks.Open loads. It must already contain sheets
        /// named Home, PT II (5), PT II (7), PT III (9), PT IV (12) and PT IV (14), since each one
        /// is looked up by name.
        /// </summary>
        private string savePath;
        /// <summary>
        /// Only Period.FromDate and Period.ToDate are read from it, and they bound every adapter
        /// query in the export.
        /// </summary>
        private UserInputParameters userInput;

        /// <summary>
        /// Set in the Shown handler, and FormClosing measures its three-minute limit from it.
        /// Before Shown it is DateTime.MinValue, so the elapsed time is huge and a user close
        /// passes.
        /// </summary>
        private DateTime startDateTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Set to true just before the form closes itself. While it stays false,
        /// GSTR9CExcelExportUI_FormClosing refuses a user close.
        /// </summary>
        private bool excelLoaded = false;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only stores the arguments. Nothing is validated, and no work starts until the form is
        /// shown.
        /// </summary>
        public GSTR9CExcelExportUI(string saveFilePath, UserInputParameters userInputParameters)
        {
            InitializeComponent();
            savePath = saveFilePath;
            userInput = userInputParameters;
        }

        /// <summary>
        /// Runs on the UI thread when the form first appears. The try covers only starting the
        /// task: exceptions thrown inside ExportGSTR9C go to that method's own catch, not to this
        /// one.
        /// </summary>
        private void GSTR9ExcelExportUI_Shown(object sender, EventArgs e)
        {
            try
            {
                // Taken before the task starts, so the close limit in FormClosing counts from the
                // moment work begins.
                startDateTime = DateTime.Now;
                // ExportGSTR9C runs off the UI thread, which stays free to animate the marquee.
                // The returned task is neither stored nor awaited.
                Task.Factory.StartNew(() => ExportGSTR9C(savePath, userInput));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Does the whole export on the calling thread, here a pool thread. Sheets are filled in a
        /// fixed order: Home, PT II (5), PT II (7), PT III (9), PT IV (12), PT IV (14). Any
        /// exception stops the remaining writes, leaves the cells already written in place and goes
        /// to the catch below. The workbook is filled in place and shown in Excel, not saved.
        /// </summary>
        public void ExportGSTR9C(string saveFilePath, UserInputParameters userInputParameters)
        {
            // Running totals built on PT II (5): the taxable value goes in agginv, and each tax
            // head gets its own variable. PT II (7) and row 23 of PT III (9) read these totals
            // later.
            Decimal agginv = 0, aggcgst = 0, aggsgst = 0, aggigst = 0, aggcess = 0;

            // Declared outside the try so the catch can still reveal an Excel instance that was
            // already started.
            Microsoft.Office.Interop.Excel.Application objExcel = null;
            Workbook workBook = null;
            _Worksheet workSheet = null;
            Range range = null;
            try
            {
                DateTime mFromDate = userInputParameters.Period.FromDate;
                DateTime mToDate = userInputParameters.Period.ToDate;

                objExcel = new Microsoft.Office.Interop.Excel.Application();
                // Opens the file rather than creating one; a missing file throws into the catch.
                workBook = objExcel.Workbooks.Open(saveFilePath);

                // Supplier debit and credit notes for the period are loaded once here and used
                // later by PT IV (12) and PT IV (14).
                DataSetStockistTableAdapters.CrDrNoteTableAdapter dsStockistCrDrNoteTableAdapter = new DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                DataSetStockist.CrDrNoteDataTable supplierDebitNotes = new DataSetStockist.CrDrNoteDataTable();
                dsStockistCrDrNoteTableAdapter.Fill_DebitNote_Supp(supplierDebitNotes, mFromDate, mToDate);

                DataSetStockist.CrDrNoteDataTable supplierCreditNotes = new DataSetStockist.CrDrNoteDataTable();
                dsStockistCrDrNoteTableAdapter.Fill_CreditNote_Supp(supplierCreditNotes, mFromDate, mToDate);

                // A sheet name that is not in the workbook makes this lookup throw, which ends the
                // export.
                workSheet = (_Worksheet)workBook.Sheets["Home"];
                // Because the range starts at A1, Cells[row, col] addresses the same cell as the
                // sheet itself: Cells[9, 4] is D9, and Cells[12, 4] is D12.
                range = workSheet.Range["A1", "D14"];

                range.Cells[9, 4] = Firm.FirmGSTIN;
                // Maps the first four characters of FirmYear to a year label in D10; a value
                // starting with 2019 gives "2019-20". Any other year leaves D10 as the template
                // had it, and a FirmYear shorter than four characters makes Substring throw.
                if (Firm.FirmYear.Substring(0, 4) == "2017")
                    range.Cells[10, 4] = "2017-18";
                else if (Firm.FirmYear.Substring(0, 4) == "2018")
                    range.Cells[10, 4] = "2018-19";
                else if (Firm.FirmYear.Substring(0, 4) == "2019")
                    range.Cells[10, 4] = "2019-20";
                else if (Firm.FirmYear.Substring(0, 4) == "2020")
                    range.Cells[10, 4] = "2020-21";

                range.Cells[12, 4] = Firm.FirmName;

                // Sheet PT II (5) receives a single figure, written to both H6 and H22.
                workSheet = (_Worksheet)workBook.Sheets["PT II (5)"];
                range = workSheet.Range["A1", "H23"];

                // Each query uses a fresh adapter and returns its own table. 4A, 4B, 4I and 4J
                // need taxable_amt, igst, sgst and cess columns; 5D to 5F need only taxable_amt.
                System.Data.DataTable table4A = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4A(mFromDate, mToDate);
                System.Data.DataTable table4B = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4B(mFromDate, mToDate);
                System.Data.DataTable table4I = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4I(mFromDate, mToDate);
                System.Data.DataTable table4J = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4J(mFromDate, mToDate);
                System.Data.DataTable table5D = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5D(mFromDate, mToDate);
                System.Data.DataTable table5E = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5E(mFromDate, mToDate);
                System.Data.DataTable table5F = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5F(mFromDate, mToDate);

                // DataTable.Compute returns DBNull.Value when nothing is summed. That is why every
                // use below maps DBNull to 0 before calling Convert.ToDecimal.
                object taxable4A = table4A.Compute("SUM(taxable_amt)", "");
                object igst4A = table4A.Compute("SUM(igst)", "");
                object sgst4A = table4A.Compute("SUM(sgst)", "");
                // No cgst column is summed for 4A. The CGST figure is the same object as the SGST
                // sum, so both heads carry equal amounts; 4B, 4I and 4J follow this pattern.
                object cgst4A = sgst4A;
                object cess4A = table4A.Compute("SUM(cess)", "");

                object taxable4B = table4B.Compute("SUM(taxable_amt)", "");
                object igst4B = table4B.Compute("SUM(igst)", "");
                object sgst4B = table4B.Compute("SUM(sgst)", "");
                object cgst4B = sgst4B;
                object cess4B = table4B.Compute("SUM(cess)", "");

                object taxable4I = table4I.Compute("SUM(taxable_amt)", "");
                object igst4I = table4I.Compute("SUM(igst)", "");
                object sgst4I = table4I.Compute("SUM(sgst)", "");
                object cgst4I = sgst4I;
                object cess4I = table4I.Compute("SUM(cess)", "");

                object taxable4J = table4J.Compute("SUM(taxable_amt)", "");
                object igst4J = table4J.Compute("SUM(igst)", "");
                object sgst4J = table4J.Compute("SUM(sgst)", "");
                object cgst4J = sgst4J;
                object cess4J = table4J.Compute("SUM(cess)", "");

                // 5D, 5E and 5F add taxable value only; no tax head is read from them.
                object taxable5D = table5D.Compute("SUM(taxable_amt)", "");
                object taxable5E = table5E.Compute("SUM(taxable_amt)", "");
                object taxable5F = table5F.Compute("SUM(taxable_amt)", "");

                // Per head, 4A and 4B are added, 4I is subtracted and 4J is added.
                agginv += taxable4A == DBNull.Value ? 0 : Convert.ToDecimal(taxable4A);
                aggcgst += cgst4A == DBNull.Value ? 0 : Convert.ToDecimal(cgst4A);
                aggsgst += sgst4A == DBNull.Value ? 0 : Convert.ToDecimal(sgst4A);
                aggigst += igst4A == DBNull.Value ? 0 : Convert.ToDecimal(igst4A);
                aggcess += cess4A == DBNull.Value ? 0 : Convert.ToDecimal(cess4A);

                agginv += taxable4B == DBNull.Value ? 0 : Convert.ToDecimal(taxable4B);
                aggcgst += cgst4B == DBNull.Value ? 0 : Convert.ToDecimal(cgst4B);
                aggsgst += sgst4B == DBNull.Value ? 0 : Convert.ToDecimal(sgst4B);
                aggigst += igst4B == DBNull.Value ? 0 : Convert.ToDecimal(igst4B);
                aggcess += cess4B == DBNull.Value ? 0 : Convert.ToDecimal(cess4B);

                // Example: 4A taxable 1000 with SGST 90, and 4I taxable 100 with SGST 9, give
                // agginv 900 and both aggcgst and aggsgst 81.
                agginv -= taxable4I == DBNull.Value ? 0 : Convert.ToDecimal(taxable4I);
                aggcgst -= cgst4I == DBNull.Value ? 0 : Convert.ToDecimal(cgst4I);
                aggsgst -= sgst4I == DBNull.Value ? 0 : Convert.ToDecimal(sgst4I);
                aggigst -= igst4I == DBNull.Value ? 0 : Convert.ToDecimal(igst4I);
                aggcess -= cess4I == DBNull.Value ? 0 : Convert.ToDecimal(cess4I);

                agginv += taxable4J == DBNull.Value ? 0 : Convert.ToDecimal(taxable4J);
                aggcgst += cgst4J == DBNull.Value ? 0 : Convert.ToDecimal(cgst4J);
                aggsgst += sgst4J == DBNull.Value ? 0 : Convert.ToDecimal(sgst4J);
                aggigst += igst4J == DBNull.Value ? 0 : Convert.ToDecimal(igst4J);
                aggcess += cess4J == DBNull.Value ? 0 : Convert.ToDecimal(cess4J);

                agginv += taxable5D == DBNull.Value ? 0 : Convert.ToDecimal(taxable5D);
                agginv += taxable5E == DBNull.Value ? 0 : Convert.ToDecimal(taxable5E);
                agginv += taxable5F == DBNull.Value ? 0 : Convert.ToDecimal(taxable5F);

                // Taxable value plus all four tax heads. With only the example figures above, H6
                // and H22 both get 900 + 81 + 81 = 1062.
                range.Cells[6, 8] = agginv + aggcgst + aggsgst + aggigst + aggcess;
                range.Cells[22, 8] = agginv + aggcgst + aggsgst + aggigst + aggcess;

                // This sheet reads agginv and the tax totals, so it has to come after PT II (5).
                workSheet = (_Worksheet)workBook.Sheets["PT II (7)"];
                range = workSheet.Range["A1", "G11"];

                // Sum of the 5D, 5E and 5F taxable values, the same amounts already folded into
                // agginv.
                Decimal secondrow = (taxable5D == DBNull.Value ? 0 : Convert.ToDecimal(taxable5D))
                    + (taxable5E == DBNull.Value ? 0 : Convert.ToDecimal(taxable5E))
                    + (taxable5F == DBNull.Value ? 0 : Convert.ToDecimal(taxable5F));

                // G7 gets that sum, and G11 gets the PT II (5) total without it. Example: a total
                // of 1262 that includes 5D taxable 200 gives G7 = 200 and G11 = 1062.
                range.Cells[7, 7] = secondrow;
                range.Cells[11, 7] = agginv + aggcgst + aggsgst + aggigst + aggcess - secondrow;

                // PT III (9) gets one row per rate, plus a totals row 23.
                workSheet = (_Worksheet)workBook.Sheets["PT III (9)"];
                range = workSheet.Range["A1", "I24"];

                // Base figures for PT III (9), filtered by gst_rate below.
                System.Data.DataTable table9 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9C_9(mFromDate, mToDate);

                // table9 must have a gst_rate column, or the filter throws. Only the rates 5, 12,
                // 18, 28 and 3 are summed, so rows at any other rate reach no cell on this sheet.
                object taxableAt5 = table9.Compute("SUM(taxable_amt)", "gst_rate=5");
                object taxableAt12 = table9.Compute("SUM(taxable_amt)", "gst_rate=12");
                object taxableAt18 = table9.Compute("SUM(taxable_amt)", "gst_rate=18");
                object taxableAt28 = table9.Compute("SUM(taxable_amt)", "gst_rate=28");
                object taxableAt03 = table9.Compute("SUM(taxable_amt)", "gst_rate=3");

                object sgstAt5 = table9.Compute("SUM(sgst)", "gst_rate=5");
                object sgstAt12 = table9.Compute("SUM(sgst)", "gst_rate=12");
                object sgstAt18 = table9.Compute("SUM(sgst)", "gst_rate=18");
                object sgstAt28 = table9.Compute("SUM(sgst)", "gst_rate=28");
                object sgstAt03 = table9.Compute("SUM(sgst)", "gst_rate=3");

                // Unlike 4I and 4J, table9's CGST is summed from its own cgst column.
                object cgstAt5 = table9.Compute("SUM(cgst)", "gst_rate=5");
                object cgstAt12 = table9.Compute("SUM(cgst)", "gst_rate=12");
                object cgstAt18 = table9.Compute("SUM(cgst)", "gst_rate=18");
                object cgstAt28 = table9.Compute("SUM(cgst)", "gst_rate=28");
                object cgstAt03 = table9.Compute("SUM(cgst)", "gst_rate=3");

                object igstAt5 = table9.Compute("SUM(igst)", "gst_rate=5");
                object igstAt12 = table9.Compute("SUM(igst)", "gst_rate=12");
                object igstAt18 = table9.Compute("SUM(igst)", "gst_rate=18");
                object igstAt28 = table9.Compute("SUM(igst)", "gst_rate=28");
                object igstAt03 = table9.Compute("SUM(igst)", "gst_rate=3");

                object cessAt5 = table9.Compute("SUM(cess)", "gst_rate=5");
                object cessAt12 = table9.Compute("SUM(cess)", "gst_rate=12");
                object cessAt18 = table9.Compute("SUM(cess)", "gst_rate=18");
                object cessAt28 = table9.Compute("SUM(cess)", "gst_rate=28");
                object cessAt03 = table9.Compute("SUM(cess)", "gst_rate=3");

                // table4I and table4J need a gst_rate column too, because they are now split by
                // rate.
                object creditNoteTaxableAt5 = table4I.Compute("SUM(taxable_amt)", "gst_rate=5");
                object creditNoteIgstAt5 = table4I.Compute("SUM(igst)", "gst_rate=5");
                object creditNoteSgstAt5 = table4I.Compute("SUM(sgst)", "gst_rate=5");
                object creditNoteCgstAt5 = creditNoteSgstAt5;
                object creditNoteCessAt5 = table4I.Compute("SUM(cess)", "gst_rate=5");

                object creditNoteTaxableAt12 = table4I.Compute("SUM(taxable_amt)", "gst_rate=12");
                object creditNoteIgstAt12 = table4I.Compute("SUM(igst)", "gst_rate=12");
                object creditNoteSgstAt12 = table4I.Compute("SUM(sgst)", "gst_rate=12");
                object creditNoteCgstAt12 = creditNoteSgstAt12;
                object creditNoteCessAt12 = table4I.Compute("SUM(cess)", "gst_rate=12");

                object creditNoteTaxableAt18 = table4I.Compute("SUM(taxable_amt)", "gst_rate=18");
                object creditNoteIgstAt18 = table4I.Compute("SUM(igst)", "gst_rate=18");
                object creditNoteSgstAt18 = table4I.Compute("SUM(sgst)", "gst_rate=18");
                object creditNoteCgstAt18 = creditNoteSgstAt18;
                object creditNoteCessAt18 = table4I.Compute("SUM(cess)", "gst_rate=18");

                object creditNoteTaxableAt28 = table4I.Compute("SUM(taxable_amt)", "gst_rate=28");
                object creditNoteIgstAt28 = table4I.Compute("SUM(igst)", "gst_rate=28");
                object creditNoteSgstAt28 = table4I.Compute("SUM(sgst)", "gst_rate=28");
                object creditNoteCgstAt28 = creditNoteSgstAt28;
                object creditNoteCessAt28 = table4I.Compute("SUM(cess)", "gst_rate=28");

                object creditNoteTaxableAt03 = table4I.Compute("SUM(taxable_amt)", "gst_rate=3");
                object creditNoteIgstAt03 = table4I.Compute("SUM(igst)", "gst_rate=3");
                object creditNoteSgstAt03 = table4I.Compute("SUM(sgst)", "gst_rate=3");
                object creditNoteCgstAt03 = creditNoteSgstAt03;
                object creditNoteCessAt03 = table4I.Compute("SUM(cess)", "gst_rate=3");

                object debitNoteTaxableAt5 = table4J.Compute("SUM(taxable_amt)", "gst_rate=5");
                object debitNoteIgstAt5 = table4J.Compute("SUM(igst)", "gst_rate=5");
                object debitNoteSgstAt5 = table4J.Compute("SUM(sgst)", "gst_rate=5");
                object debitNoteCgstAt5 = debitNoteSgstAt5;
                object debitNoteCessAt5 = table4J.Compute("SUM(cess)", "gst_rate=5");

                object debitNoteTaxableAt12 = table4J.Compute("SUM(taxable_amt)", "gst_rate=12");
                object debitNoteIgstAt12 = table4J.Compute("SUM(igst)", "gst_rate=12");
                object debitNoteSgstAt12 = table4J.Compute("SUM(sgst)", "gst_rate=12");
                object debitNoteCgstAt12 = debitNoteSgstAt12;
                object debitNoteCessAt12 = table4J.Compute("SUM(cess)", "gst_rate=12");

                object debitNoteTaxableAt18 = table4J.Compute("SUM(taxable_amt)", "gst_rate=18");
                object debitNoteIgstAt18 = table4J.Compute("SUM(igst)", "gst_rate=18");
                object debitNoteSgstAt18 = table4J.Compute("SUM(sgst)", "gst_rate=18");
                object debitNoteCgstAt18 = debitNoteSgstAt18;
                object debitNoteCessAt18 = table4J.Compute("SUM(cess)", "gst_rate=18");

                object debitNoteTaxableAt28 = table4J.Compute("SUM(taxable_amt)", "gst_rate=28");
                object debitNoteIgstAt28 = table4J.Compute("SUM(igst)", "gst_rate=28");
                object debitNoteSgstAt28 = table4J.Compute("SUM(sgst)", "gst_rate=28");
                object debitNoteCgstAt28 = debitNoteSgstAt28;
                object debitNoteCessAt28 = table4J.Compute("SUM(cess)", "gst_rate=28");

                object debitNoteTaxableAt03 = table4J.Compute("SUM(taxable_amt)", "gst_rate=3");
                object debitNoteIgstAt03 = table4J.Compute("SUM(igst)", "gst_rate=3");
                object debitNoteSgstAt03 = table4J.Compute("SUM(sgst)", "gst_rate=3");
                object debitNoteCgstAt03 = debitNoteSgstAt03;
                object debitNoteCessAt03 = table4J.Compute("SUM(cess)", "gst_rate=3");

                // Each cell is table9 minus 4I plus 4J, for one rate and one head. Row 7 is the 5%
                // rate: taxable value in C, CGST in E, SGST in F, IGST in G and cess in I, with
                // columns D and H not written. Example: taxable 1000 in table9, 100 in 4I and 50
                // in 4J at 5% give C7 = 950.
                range.Cells[7, 3] = (taxableAt5 == DBNull.Value ? 0 : Convert.ToDecimal(taxableAt5))
                    - (creditNoteTaxableAt5 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteTaxableAt5))
                    + (debitNoteTaxableAt5 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteTaxableAt5));
                range.Cells[7, 5] = (cgstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(cgstAt5))
                    - (creditNoteCgstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCgstAt5))
                    + (debitNoteCgstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCgstAt5));
                range.Cells[7, 6] = (sgstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(sgstAt5))
                    - (creditNoteSgstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteSgstAt5))
                    + (debitNoteSgstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteSgstAt5));
                range.Cells[7, 7] = (igstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(igstAt5))
                    - (creditNoteIgstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteIgstAt5))
                    + (debitNoteIgstAt5 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteIgstAt5));
                range.Cells[7, 9] = (cessAt5 == DBNull.Value ? 0 : Convert.ToDecimal(cessAt5))
                    - (creditNoteCessAt5 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCessAt5))
                    + (debitNoteCessAt5 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCessAt5));

                // Row 9 repeats the same columns and the same formula for the 12% rate.
                range.Cells[9, 3] = (taxableAt12 == DBNull.Value ? 0 : Convert.ToDecimal(taxableAt12))
                    - (creditNoteTaxableAt12 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteTaxableAt12))
                    + (debitNoteTaxableAt12 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteTaxableAt12));
                range.Cells[9, 5] = (cgstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(cgstAt12))
                    - (creditNoteCgstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCgstAt12))
                    + (debitNoteCgstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCgstAt12));
                range.Cells[9, 6] = (sgstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(sgstAt12))
                    - (creditNoteSgstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteSgstAt12))
                    + (debitNoteSgstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteSgstAt12));
                range.Cells[9, 7] = (igstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(igstAt12))
                    - (creditNoteIgstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteIgstAt12))
                    + (debitNoteIgstAt12 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteIgstAt12));
                range.Cells[9, 9] = (cessAt12 == DBNull.Value ? 0 : Convert.ToDecimal(cessAt12))
                    - (creditNoteCessAt12 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCessAt12))
                    + (debitNoteCessAt12 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCessAt12));

                // Row 11 holds the 18% rate.
                range.Cells[11, 3] = (taxableAt18 == DBNull.Value ? 0 : Convert.ToDecimal(taxableAt18))
                    - (creditNoteTaxableAt18 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteTaxableAt18))
                    + (debitNoteTaxableAt18 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteTaxableAt18));
                range.Cells[11, 5] = (cgstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(cgstAt18))
                    - (creditNoteCgstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCgstAt18))
                    + (debitNoteCgstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCgstAt18));
                range.Cells[11, 6] = (sgstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(sgstAt18))
                    - (creditNoteSgstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteSgstAt18))
                    + (debitNoteSgstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteSgstAt18));
                range.Cells[11, 7] = (igstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(igstAt18))
                    - (creditNoteIgstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteIgstAt18))
                    + (debitNoteIgstAt18 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteIgstAt18));
                range.Cells[11, 9] = (cessAt18 == DBNull.Value ? 0 : Convert.ToDecimal(cessAt18))
                    - (creditNoteCessAt18 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCessAt18))
                    + (debitNoteCessAt18 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCessAt18));

                // Row 13 holds the 28% rate.
                range.Cells[13, 3] = (taxableAt28 == DBNull.Value ? 0 : Convert.ToDecimal(taxableAt28))
                    - (creditNoteTaxableAt28 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteTaxableAt28))
                    + (debitNoteTaxableAt28 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteTaxableAt28));
                range.Cells[13, 5] = (cgstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(cgstAt28))
                    - (creditNoteCgstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCgstAt28))
                    + (debitNoteCgstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCgstAt28));
                range.Cells[13, 6] = (sgstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(sgstAt28))
                    - (creditNoteSgstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteSgstAt28))
                    + (debitNoteSgstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteSgstAt28));
                range.Cells[13, 7] = (igstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(igstAt28))
                    - (creditNoteIgstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteIgstAt28))
                    + (debitNoteIgstAt28 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteIgstAt28));
                range.Cells[13, 9] = (cessAt28 == DBNull.Value ? 0 : Convert.ToDecimal(cessAt28))
                    - (creditNoteCessAt28 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCessAt28))
                    + (debitNoteCessAt28 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCessAt28));

                // Row 15 holds the 3% rate.
                range.Cells[15, 3] = (taxableAt03 == DBNull.Value ? 0 : Convert.ToDecimal(taxableAt03))
                    - (creditNoteTaxableAt03 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteTaxableAt03))
                    + (debitNoteTaxableAt03 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteTaxableAt03));
                range.Cells[15, 5] = (cgstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(cgstAt03))
                    - (creditNoteCgstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCgstAt03))
                    + (debitNoteCgstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCgstAt03));
                range.Cells[15, 6] = (sgstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(sgstAt03))
                    - (creditNoteSgstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteSgstAt03))
                    + (debitNoteSgstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteSgstAt03));
                range.Cells[15, 7] = (igstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(igstAt03))
                    - (creditNoteIgstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteIgstAt03))
                    + (debitNoteIgstAt03 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteIgstAt03));
                range.Cells[15, 9] = (cessAt03 == DBNull.Value ? 0 : Convert.ToDecimal(cessAt03))
                    - (creditNoteCessAt03 == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCessAt03))
                    + (debitNoteCessAt03 == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCessAt03));


                // Row 23 takes the PT II (5) tax totals, which come from 4A, 4B, 4I and 4J rather
                // than from table9, so it can differ from the sum of rows 7 to 15. No taxable
                // value is written in this row.
                range.Cells[23, 5] = aggcgst;
                range.Cells[23, 6] = aggsgst;
                range.Cells[23, 7] = aggigst;
                range.Cells[23, 9] = aggcess;

                // PT IV (12) receives one combined tax figure.
                workSheet = (_Worksheet)workBook.Sheets["PT IV (12)"];
                range = workSheet.Range["A1", "H11"];

                // table12 needs igst, sgst and cess columns; only tax is read from it, never a
                // taxable value.
                System.Data.DataTable table12 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9C_12(mFromDate, mToDate);

                // table12 tax − supplier debit notes + supplier credit notes gives the figure
                // written twice below.
                object pigst = table12.Compute("SUM(igst)", "");
                object psgst = table12.Compute("SUM(sgst)", "");
                // CGST again mirrors the SGST sum.
                object pcgst = psgst;
                object pcess = table12.Compute("SUM(cess)", "");

                // Supplier notes hold their tax in a single tax1_amt column. Rows with tax_code
                // 'C' count as IGST; other rows count once as SGST and again as CGST. The
                // gst_rate<>0 filter keeps zero-rated notes out of every tax head.
                object dnigst = supplierDebitNotes.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object dnsgst = supplierDebitNotes.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object dncgst = dnsgst;
                object dncess = supplierDebitNotes.Compute("SUM(cess)", "gst_rate<>0");

                object crigst = supplierCreditNotes.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object crsgst = supplierCreditNotes.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object crcgst = crsgst;
                object crcess = supplierCreditNotes.Compute("SUM(cess)", "gst_rate<>0");

                // Debit notes are subtracted and credit notes added, the reverse of how 4I and 4J
                // are signed above.
                Decimal cgst = (pcgst == DBNull.Value ? 0 : Convert.ToDecimal(pcgst))
                    - (dncgst == DBNull.Value ? 0 : Convert.ToDecimal(dncgst))
                    + (crcgst == DBNull.Value ? 0 : Convert.ToDecimal(crcgst));
                Decimal sgst = (psgst == DBNull.Value ? 0 : Convert.ToDecimal(psgst))
                    - (dnsgst == DBNull.Value ? 0 : Convert.ToDecimal(dnsgst))
                    + (crsgst == DBNull.Value ? 0 : Convert.ToDecimal(crsgst));
                Decimal igst = (pigst == DBNull.Value ? 0 : Convert.ToDecimal(pigst))
                    - (dnigst == DBNull.Value ? 0 : Convert.ToDecimal(dnigst))
                    + (crigst == DBNull.Value ? 0 : Convert.ToDecimal(crigst));
                Decimal cess = (pcess == DBNull.Value ? 0 : Convert.ToDecimal(pcess))
                    - (dncess == DBNull.Value ? 0 : Convert.ToDecimal(dncess))
                    + (crcess == DBNull.Value ? 0 : Convert.ToDecimal(crcess));

                // H6 and H10 get the same total. Example: table12 SGST 50 and IGST 20, with debit
                // notes of 3 under a non-'C' code and 5 under 'C', give CGST 47, SGST 47 and IGST
                // 15, a total of 109.
                range.Cells[6, 8] = cgst + sgst + igst + cess;
                range.Cells[10, 8] = cgst + sgst + igst + cess;

                // PT IV (14) fills rows 6, 19 and 20, then puts the sum of their tax in H24.
                workSheet = (_Worksheet)workBook.Sheets["PT IV (14)"];
                range = workSheet.Range["A1", "H24"];
                // Collects the tax totals of rows 6, 19 and 20 for H24.
                Decimal totalTax = 0;
                // Row 6 comes from 6B_T adjusted by the supplier notes; the 6B_C and 6B_E rows
                // below get no such adjustment.
                System.Data.DataTable table6BT = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_T(mFromDate, mToDate);
                object taxable6BT = table6BT.Compute("SUM(taxable_amt)", "");
                object igst6BT = table6BT.Compute("SUM(igst)", "");
                object sgst6BT = table6BT.Compute("SUM(sgst)", "");
                object cgst6BT = sgst6BT;
                object cess6BT = table6BT.Compute("SUM(cess)", "");

                // Uses the same tax filters as PT IV (12). The taxable sum has no gst_rate filter,
                // so zero-rated notes change D6 but none of the tax heads.
                object debitNoteTaxable = supplierDebitNotes.Compute("SUM(taxable_amt)", "");
                object debitNoteIgst = supplierDebitNotes.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object debitNoteSgst = supplierDebitNotes.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object debitNoteCgst = debitNoteSgst;
                object debitNoteCess = supplierDebitNotes.Compute("SUM(cess)", "gst_rate<>0");

                object creditNoteTaxable = supplierCreditNotes.Compute("SUM(taxable_amt)", "");
                object creditNoteIgst = supplierCreditNotes.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object creditNoteSgst = supplierCreditNotes.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object creditNoteCgst = creditNoteSgst;
                object creditNoteCess = supplierCreditNotes.Compute("SUM(cess)", "gst_rate<>0");

                // D6 is the 6B_T taxable value, minus supplier debit note taxable, plus supplier
                // credit note taxable.
                range.Cells[6, 4] = (taxable6BT == DBNull.Value ? 0 : Convert.ToDecimal(taxable6BT))
                    - (debitNoteTaxable == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteTaxable))
                    + (creditNoteTaxable == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteTaxable));
                Decimal tCGST = (cgst6BT == DBNull.Value ? 0 : Convert.ToDecimal(cgst6BT))
                    - (debitNoteCgst == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCgst))
                    + (creditNoteCgst == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCgst));
                Decimal tSGST = (sgst6BT == DBNull.Value ? 0 : Convert.ToDecimal(sgst6BT))
                    - (debitNoteSgst == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteSgst))
                    + (creditNoteSgst == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteSgst));
                Decimal tIGST = (igst6BT == DBNull.Value ? 0 : Convert.ToDecimal(igst6BT))
                    - (debitNoteIgst == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteIgst))
                    + (creditNoteIgst == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteIgst));
                Decimal tCess = (cess6BT == DBNull.Value ? 0 : Convert.ToDecimal(cess6BT))
                    - (debitNoteCess == DBNull.Value ? 0 : Convert.ToDecimal(debitNoteCess))
                    + (creditNoteCess == DBNull.Value ? 0 : Convert.ToDecimal(creditNoteCess));

                // The combined tax of row 6 goes to both F6 and H6 and is added into totalTax.
                range.Cells[6, 6] = tCGST + tSGST + tIGST + tCess;
                range.Cells[6, 8] = tCGST + tSGST + tIGST + tCess;
                totalTax += tCGST + tSGST + tIGST + tCess;

                System.Data.DataTable table6BC = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_C(mFromDate, mToDate);
                object taxable6BC = table6BC.Compute("SUM(taxable_amt)", "");
                object igst6BC = table6BC.Compute("SUM(igst)", "");
                object sgst6BC = table6BC.Compute("SUM(sgst)", "");
                object cgst6BC = sgst6BC;
                object cess6BC = table6BC.Compute("SUM(cess)", "");

                // 6B_C fills row 20 straight from its sums: taxable value in D20, and combined tax
                // in F20 and H20.
                range.Cells[20, 4] = (taxable6BC == DBNull.Value ? 0 : Convert.ToDecimal(taxable6BC));
                Decimal CCGST = (cgst6BC == DBNull.Value ? 0 : Convert.ToDecimal(cgst6BC));
                Decimal CSGST = (sgst6BC == DBNull.Value ? 0 : Convert.ToDecimal(sgst6BC));
                Decimal CIGST = (igst6BC == DBNull.Value ? 0 : Convert.ToDecimal(igst6BC));
                Decimal CCess = (cess6BC == DBNull.Value ? 0 : Convert.ToDecimal(cess6BC));

                range.Cells[20, 6] = CCGST + CSGST + CIGST + CCess;
                range.Cells[20, 8] = CCGST + CSGST + CIGST + CCess;
                totalTax += CCGST + CSGST + CIGST + CCess;
                System.Data.DataTable table6BE = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_E(mFromDate, mToDate);
                object taxable6BE = table6BE.Compute("SUM(taxable_amt)", "");
                object igst6BE = table6BE.Compute("SUM(igst)", "");
                object sgst6BE = table6BE.Compute("SUM(sgst)", "");
                object cgst6BE = sgst6BE;
                object cess6BE = table6BE.Compute("SUM(cess)", "");

                // 6B_E fills row 19 in the same columns. It is written after row 20, but the two
                // rows touch different cells, so the order does not change the result.
                range.Cells[19, 4] = (taxable6BE == DBNull.Value ? 0 : Convert.ToDecimal(taxable6BE));
                Decimal ECGST = (cgst6BE == DBNull.Value ? 0 : Convert.ToDecimal(cgst6BE));
                Decimal ESGST = (sgst6BE == DBNull.Value ? 0 : Convert.ToDecimal(sgst6BE));
                Decimal EIGST = (igst6BE == DBNull.Value ? 0 : Convert.ToDecimal(igst6BE));
                Decimal ECess = (cess6BE == DBNull.Value ? 0 : Convert.ToDecimal(cess6BE));

                range.Cells[19, 6] = ECGST + ESGST + EIGST + ECess;
                range.Cells[19, 8] = ECGST + ESGST + EIGST + ECess;
                totalTax += ECGST + ESGST + EIGST + ECess;

                // Example: tax totals of 100 in row 6, 30 in row 20 and 20 in row 19 put 150 in
                // H24.
                range.Cells[24, 8] = totalTax;

                // A new Excel application starts hidden and stays so during the writes. It is
                // revealed here with the filled, unsaved workbook open.
                objExcel.Visible = true;
                try
                {
                    // The form belongs to the UI thread, so Close is queued there with
                    // BeginInvoke. excelLoaded is set inside the delegate before Close, so
                    // FormClosing lets this close through.
                    this.BeginInvoke(new System.Action(() =>
                    {
                        excelLoaded = true;
                        Close();
                    }));
                }
                catch { }
                // Dropping these references leaves Excel running for the user; the workbook is
                // neither saved nor closed here.
                workSheet = null;
                workBook = null;
                objExcel = null;
                // Also set here on the pool thread, so the flag is true even when BeginInvoke
                // threw and the queued close never ran.
                excelLoaded = true;
            }
            catch (Exception ex)
            {
                // The message is chosen by searching the whole exception text, type name included,
                // for a code plus a second fragment. The first matching pair wins, and anything
                // else shows the full exception text. The box is raised from the pool thread.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (Convert.ToString(ex).Contains("0x800A03EC") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Install SERVICE PACK 2 of MS OFFICE.\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (Convert.ToString(ex).Contains("0x80004005") && Convert.ToString(ex).Contains("Column"))
                    MessageBox.Show("Please run SOFTWARE UPDATE in UTILITY menu before generating report.\n\n" +
                        ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.ToString());
                // An Excel instance that was already started is shown with whatever cells were
                // written before the failure.
                if (objExcel != null) objExcel.Visible = true;
                workSheet = null;
                workBook = null;
                objExcel = null;
                // Queues the same close as the success path, so the wait form also goes away after
                // a failed export.
                this.BeginInvoke(new System.Action(() =>
                {
                    excelLoaded = true;
                    Close();
                }));
            }
        }

        /// <summary>
        /// Only user-initiated closes are checked. They are cancelled until excelLoaded is true or
        /// three minutes have passed since startDateTime; every other close reason passes
        /// untouched.
        /// </summary>
        private void GSTR9CExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Example: a close attempt at 2 minutes, with the export still running, is
                // cancelled. At 3 minutes 1 second it goes through, and the task keeps running
                // after the form is gone.
                if (excelLoaded || DateTime.Now - startDateTime > TimeSpan.FromMinutes(3))
                    return;
                else
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Disposes the designer container when there is one, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column table that fills the form, holding the title label, the "Please
        /// wait..." label and a marquee progress bar that animates without progress values. It also
        /// wires Shown to start the export and FormClosing to guard closes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSTR9CExcelExportUI));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(252, 252, 255);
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
            this.label1.Text = "Preparing GSTR-9C Excel";
            // 
            // GSTR9CExcelExportUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(632, 153);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GSTR9CExcelExportUI";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.GSTR9ExcelExportUI_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GSTR9CExcelExportUI_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
