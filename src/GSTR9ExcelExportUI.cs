/*
 * Fills a prepared GSTR-9 Excel workbook with period totals drawn from sales, purchases and
 * credit/debit notes, while this small form shows a marquee until the work ends. When the form is
 * first shown, the Shown handler starts one of three export methods on a background task, chosen
 * by TemplateLayout. Each export opens the workbook through Excel interop, sums tables filled by
 * typed table adapters with DataTable.Compute, writes the totals into fixed cells and then makes
 * Excel visible. Six helper methods load HSN rows, recompute their tax columns when the
 * GST-on-total-taxable flag is set, and project them to the fixed eleven-column layout that the
 * export loops write cell by cell. Each export ends by queuing, through BeginInvoke, a call that
 * sets excelLoaded and closes the form. FormClosing reads excelLoaded and the start time to decide
 * whether a user close is let through.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;


namespace JalsaVan
{
    public partial class GSTR9ExcelExportUI : Form
    {
        /// <summary>
        /// Workbook path stored by the constructor. The Shown handler passes it to whichever export
        /// runs, and that export opens this existing file in Excel and writes into it.
        /// ExportGSTR9New and ExportGSTR9Old also save it in place.
        /// </summary>
        string savePath;
        /// <summary>
        /// Parameters stored by the constructor. The exports read only Period.FromDate and
        /// Period.ToDate from them, and the constructor reads the two GSTR9Parameters flags.
        /// </summary>
        UserInputParameters userInput;

        /// <summary>
        /// Set by the Shown handler just before the export task starts. FormClosing subtracts it
        /// from the current time, so the user can close the form once three minutes have passed,
        /// even if the export is still running.
        /// </summary>
        DateTime startDateTime;

        /// <summary>
        /// Starts false, so FormClosing refuses early user closes. An export sets it to true when
        /// it finishes or fails, inside the same UI-thread call that closes the form, so that close
        /// is not cancelled.
        /// </summary>
        bool excelLoaded = false;

        /// <summary>
        /// When true, all six HSN helpers replace each row's stored igst, cgst and sgst with values
        /// recomputed from the row's central and state taxable amounts. The initializer never takes
        /// effect, because the constructor always overwrites it.
        /// </summary>
        bool _calcGSTonTotalTaxable = true;


        /// <summary>
        /// When true, ExportGSTR9 and ExportGSTR9New fold credit and debit note HSN rows into the
        /// sale and purchase HSN sheets, summed per hsn, rate, description and unit. When false,
        /// the HSN tables are written as loaded. ExportGSTR9Old never reads this field.
        /// </summary>
        bool _adjustCNDNinHSN = false;

        /// <summary>
        /// The layout of the template at savePath: "Old" (PartI to PartIV, ExportGSTR9Old), "New"
        /// (no 9 Tax Paid sheet, ExportGSTR9New), or anything else for the current one.
        /// </summary>
        public string TemplateLayout { get; set; }

        /// <summary>
        /// Creates the designer controls first, then stores the path and parameters and copies the
        /// two GSTR9Parameters flags into fields. No export work starts here; it waits for Shown,
        /// so the form and its marquee are on screen before Excel is started. TemplateLayout is not
        /// set here, so it must be assigned before the form is shown; left null, it selects
        /// ExportGSTR9.
        /// </summary>
        public GSTR9ExcelExportUI(string saveFilePath,UserInputParameters userInputParameters)
        {
            InitializeComponent();
            savePath = saveFilePath;
            userInput = userInputParameters;
            // GSTR9Parameters is dereferenced here, so if it is null the constructor throws before
            // the form exists.
            _calcGSTonTotalTaxable = userInputParameters.GSTR9Parameters.CalcGSTonHSNWiseTotalTaxable;

            _adjustCNDNinHSN = userInputParameters.GSTR9Parameters.AdjustCNDNinHSNSummary;
        }

        /// <summary>
        /// Runs once, when the form is first displayed. It records the start time, then starts the
        /// export on a background task so the UI thread stays free to animate the progress bar and
        /// handle FormClosing. The task is not awaited: each export closes the form itself through
        /// BeginInvoke when it ends, whether it succeeded or failed.
        /// </summary>
        private void GSTR9ExcelExportUI_Shown(object sender, EventArgs e)
        {
            try
            {
                startDateTime = DateTime.Now;
                // StartNew queues the lambda and returns at once. The catch below therefore sees
                // only exceptions raised while starting the task. Exceptions inside an export are
                // handled by that method's own catch, on the background thread.
                Task.Factory.StartNew(() =>
                {
                    // The comparison is exact and case-sensitive: only "Old" and "New" select
                    // those methods. Any other value, including null or "old", runs ExportGSTR9,
                    // the layout that has the 9 Tax Paid sheet.
                    if (TemplateLayout == "Old") ExportGSTR9Old(savePath, userInput);
                    else if (TemplateLayout == "New") ExportGSTR9New(savePath, userInput);
                    else ExportGSTR9(savePath, userInput);
                });
            }
            catch (Exception ex)
            {
                // Shows the full exception text, stack trace included, on the UI thread.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Fills the current layout. It loads supplier notes once, then sums GSTR9 adapter queries
        /// for each sheet and writes the totals. Outward tax is carried in four running totals (4A
        /// plus 4B, minus 4I, plus 4J) and written to 9 Tax Paid. It then writes the HSN outward
        /// and inward sheets, merged with note rows if the flag is set, shows Excel and closes the
        /// form. Unlike the other two exports, it leaves the workbook open and unsaved for the
        /// user.
        /// </summary>
        public void ExportGSTR9(string saveFilePath, UserInputParameters userInputParameters)
        {
            // Running outward tax, one total per head. Each 4 Outward block adds to or subtracts
            // from these. Example: CGST of 100 in 4A, 50 in 4B, 20 in 4I and 5 in 4J gives 100 +
            // 50 - 20 + 5 = 135, which is written to D8 of 9 Tax Paid.
            decimal sgst_tax_adjustment = 0;
            decimal cgst_tax_adjustment = 0;
            decimal igst_tax_adjustment = 0;
            decimal cess_tax_adjustment = 0;

            // Declared outside the try so the catch can make Excel visible if the failure came
            // after the application was created.
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkbook = null;
            Excel._Worksheet xlWorksheet = null;
            Excel.Range xlRange = null;
            try
            {

                DateTime fromDate = userInputParameters.Period.FromDate;
                DateTime toDate = userInputParameters.Period.ToDate;
                
                // Missing.Value fills every optional interop argument that is left at Excel's
                // default.
                object misValue = System.Reflection.Missing.Value;
                xlApp = new Excel.Application();
                xlApp.Visible = false;
                // Workbooks.Open arguments by position: the third (false) opens the file writable,
                // the seventh (true) ignores a read-only recommendation, and the thirteenth
                // (false) keeps the file out of the recently used list. The path must name an
                // existing workbook whose sheets carry the names used below; otherwise the Sheets
                // lookup throws and the catch runs.
                xlWorkbook = xlApp.Workbooks.Open(saveFilePath, misValue, false, misValue, misValue, misValue, true, misValue, misValue, misValue, misValue, misValue, false, misValue, misValue);

                //Cr-Dr Notes
                DataSetStockist.CrDrNoteDataTable debitNotes_Supplier = new DataSetStockist.CrDrNoteDataTable();
                // Supplier debit and credit notes are loaded before any sheet is touched. Only the
                // 6 ITC availed block uses them, to adjust row 8. Each note kind gets its own
                // adapter instance and its own typed table.
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter3 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                adapter3.Fill_DebitNote_Supp(debitNotes_Supplier, fromDate, toDate);

                
                DataSetStockist.CrDrNoteDataTable creditNotes_Supplier = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter4 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                adapter4.Fill_CreditNote_Supp(creditNotes_Supplier, fromDate, toDate);





                //---------Home--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["Home"];
                // Cells on a Range count from the range's top-left cell, starting at 1. So
                // Cells[1,1] is B7 and Cells[1,3] is D7.
                xlRange = xlWorksheet.Range["B7", "D7"];

                xlRange.Cells[1, 1] = Firm.FirmGSTIN;
                // The first four characters of Firm.FirmYear choose the year label. A start year
                // outside 2017 to 2020 leaves D7 as the template had it. A FirmYear shorter than
                // four characters makes Substring throw, which sends control to the catch.
                if(Firm.FirmYear.Substring(0,4)=="2017")
                    xlRange.Cells[1, 3] = "2017-18";
                else if (Firm.FirmYear.Substring(0, 4) == "2018")
                    xlRange.Cells[1, 3] = "2018-19";
                else if (Firm.FirmYear.Substring(0, 4) == "2019")
                    xlRange.Cells[1, 3] = "2019-20";
                else if (Firm.FirmYear.Substring(0, 4) == "2020")
                    xlRange.Cells[1, 3] = "2020-21";

                //---------4 Outward--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["4 Outward"];
                // Cells here are relative to A1: Cells[7,6] is F7 and Cells[7,10] is J7. On every
                // row this block writes, column F takes taxable value, G CGST, H SGST, I IGST and
                // J cess.
                xlRange = xlWorksheet.Range["A1", "K25"];
                
                // Each GSTR9 adapter query returns rows for the period. Compute with an empty
                // filter sums the named column over all of those rows.
                DataTable saleInvoiceTable_4a = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4A(fromDate, toDate);

                // Compute returns DBNull.Value when no row takes part in the sum. That is why
                // every use below maps DBNull to 0 before calling Convert.ToDecimal.
                object taxable_4a = saleInvoiceTable_4a.Compute("SUM(taxable_amt)", "");
                object igst_4a = saleInvoiceTable_4a.Compute("SUM(igst)", "");
                object sgst_4a = saleInvoiceTable_4a.Compute("SUM(sgst)", "");
                // CGST is not summed separately. It reuses the SGST sum, so G and H always carry
                // the same figure, in line with the HSN helpers, which also set sgst equal to
                // cgst.
                object cgst_4a = sgst_4a;
                object cess_4a = saleInvoiceTable_4a.Compute("SUM(cess)", "");

                xlRange.Cells[7, 6] = taxable_4a == DBNull.Value ? 0 : Convert.ToDecimal(taxable_4a);
                xlRange.Cells[7, 7] = cgst_4a == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4a);
                xlRange.Cells[7, 8] = sgst_4a == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4a);
                xlRange.Cells[7, 9] = igst_4a == DBNull.Value ? 0 : Convert.ToDecimal(igst_4a);
                xlRange.Cells[7, 10] = cess_4a == DBNull.Value ? 0 : Convert.ToDecimal(cess_4a);

                // The 4A sums are added to the running totals. 4B and 4J add as well, and 4I
                // subtracts. Since this is plain addition and subtraction, the order of the blocks
                // does not change the result, but each sign does.
                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_4a == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4a));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_4a == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4a));
                igst_tax_adjustment = igst_tax_adjustment + (igst_4a == DBNull.Value ? 0 : Convert.ToDecimal(igst_4a));
                cess_tax_adjustment = cess_tax_adjustment + (cess_4a == DBNull.Value ? 0 : Convert.ToDecimal(cess_4a));

                // The 4B query fills row 8 in the same columns and adds to the running totals the
                // same way as 4A.
                DataTable saleInvoiceTable_4b = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4B(fromDate, toDate);

                object taxable_4b = saleInvoiceTable_4b.Compute("SUM(taxable_amt)", "");
                object igst_4b = saleInvoiceTable_4b.Compute("SUM(igst)", "");
                object sgst_4b = saleInvoiceTable_4b.Compute("SUM(sgst)", "");
                object cgst_4b = sgst_4b;
                object cess_4b = saleInvoiceTable_4b.Compute("SUM(cess)", "");

                xlRange.Cells[8, 6] = taxable_4b == DBNull.Value ? 0 : Convert.ToDecimal(taxable_4b);
                xlRange.Cells[8, 7] = cgst_4b == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4b);
                xlRange.Cells[8, 8] = sgst_4b == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4b);
                xlRange.Cells[8, 9] = igst_4b == DBNull.Value ? 0 : Convert.ToDecimal(igst_4b);
                xlRange.Cells[8, 10] = cess_4b == DBNull.Value ? 0 : Convert.ToDecimal(cess_4b);

                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_4b == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4b));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_4b == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4b));
                igst_tax_adjustment = igst_tax_adjustment + (igst_4b == DBNull.Value ? 0 : Convert.ToDecimal(igst_4b));
                cess_tax_adjustment = cess_tax_adjustment + (cess_4b == DBNull.Value ? 0 : Convert.ToDecimal(cess_4b));

                // The 4I query fills row 16. Its tax is subtracted from the running totals, unlike
                // the other three outward rows.
                DataTable creditNoteTable = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4I(fromDate, toDate);

                object taxable_4i = creditNoteTable.Compute("SUM(taxable_amt)", "");
                object igst_4i = creditNoteTable.Compute("SUM(igst)", "");
                object sgst_4i = creditNoteTable.Compute("SUM(sgst)", "");
                object cgst_4i = sgst_4i;
                object cess_4i = creditNoteTable.Compute("SUM(cess)", "");

                xlRange.Cells[16, 6] = taxable_4i == DBNull.Value ? 0 : Convert.ToDecimal(taxable_4i);
                xlRange.Cells[16, 7] = cgst_4i == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4i);
                xlRange.Cells[16, 8] = sgst_4i == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4i);
                xlRange.Cells[16, 9] = igst_4i == DBNull.Value ? 0 : Convert.ToDecimal(igst_4i);
                xlRange.Cells[16, 10] = cess_4i == DBNull.Value ? 0 : Convert.ToDecimal(cess_4i);

                cgst_tax_adjustment = cgst_tax_adjustment - (cgst_4i == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4i));
                sgst_tax_adjustment = sgst_tax_adjustment - (sgst_4i == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4i));
                igst_tax_adjustment = igst_tax_adjustment - (igst_4i == DBNull.Value ? 0 : Convert.ToDecimal(igst_4i));
                cess_tax_adjustment = cess_tax_adjustment - (cess_4i == DBNull.Value ? 0 : Convert.ToDecimal(cess_4i));

                // The 4J query fills row 17, and its tax is added back into the running totals.
                DataTable debitNoteTable = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4J(fromDate, toDate);

                object taxable_4j = debitNoteTable.Compute("SUM(taxable_amt)", "");
                object igst_4j = debitNoteTable.Compute("SUM(igst)", "");
                object sgst_4j = debitNoteTable.Compute("SUM(sgst)", "");
                object cgst_4j = sgst_4j;
                object cess_4j = debitNoteTable.Compute("SUM(cess)", "");

                xlRange.Cells[17, 6] = taxable_4j == DBNull.Value ? 0 : Convert.ToDecimal(taxable_4j);
                xlRange.Cells[17, 7] = cgst_4j == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4j);
                xlRange.Cells[17, 8] = sgst_4j == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4j);
                xlRange.Cells[17, 9] = igst_4j == DBNull.Value ? 0 : Convert.ToDecimal(igst_4j);
                xlRange.Cells[17, 10] = cess_4j == DBNull.Value ? 0 : Convert.ToDecimal(cess_4j);

                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_4j == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4j));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_4j == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4j));
                igst_tax_adjustment = igst_tax_adjustment + (igst_4j == DBNull.Value ? 0 : Convert.ToDecimal(igst_4j));
                cess_tax_adjustment = cess_tax_adjustment + (cess_4j == DBNull.Value ? 0 : Convert.ToDecimal(cess_4j));


                // Row 13, columns F to J, is set to zero on every run, whatever the template held
                // there.
                xlRange.Cells[13, 6] = 0;
                xlRange.Cells[13, 7] = 0;
                xlRange.Cells[13, 8] = 0;
                xlRange.Cells[13, 9] = 0;
                xlRange.Cells[13, 10] = 0;

                //---------5 Outward--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["5 Outward"];
                // Only column D is written here: taxable sums from the 5D, 5E and 5F queries go to
                // D11, D12 and D13. Nothing from this sheet enters the running totals.
                xlRange = xlWorksheet.Range["A1", "I24"];

                DataTable table5D = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5D(fromDate, toDate);

                var amount5d = table5D.Compute("SUM(taxable_amt)", "");

                xlRange.Cells[11, 4] = amount5d == DBNull.Value ? 0 : Convert.ToDecimal(amount5d);

                DataTable table5E = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5E(fromDate, toDate);

                var amount5e = table5E.Compute("SUM(taxable_amt)", "");

                xlRange.Cells[12, 4] = amount5e == DBNull.Value ? 0 : Convert.ToDecimal(amount5e);

                DataTable table5F = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5F(fromDate, toDate);

                var amount5f = table5F.Compute("SUM(taxable_amt)", "");

                xlRange.Cells[13, 4] = amount5f == DBNull.Value ? 0 : Convert.ToDecimal(amount5f);
                


                //---------6 ITC availed--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["6 ITC availed"];
                // Relative to A1, rows 8 to 10 are written in columns E to H, in CGST, SGST, IGST,
                // cess order. That is the same head order as 4 Outward, but with no taxable
                // column, so CGST starts at E.
                xlRange = xlWorksheet.Range["A1", "I32"];

                // The 6B_T purchase query provides the base tax for row 8, which supplier notes
                // then adjust.
                DataTable purchaseInvoiceTable_6b_t = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_T(fromDate, toDate);

                object igst_6b_t = purchaseInvoiceTable_6b_t.Compute("SUM(igst)", "");
                object sgst_6b_t = purchaseInvoiceTable_6b_t.Compute("SUM(sgst)", "");
                object cgst_6b_t = sgst_6b_t;
                object cess_6b_t = purchaseInvoiceTable_6b_t.Compute("SUM(cess)", "");

                // Supplier note tax is split the same way as sales: rows whose tax_code is 'C'
                // feed IGST, all others feed SGST and, reused, CGST. Rows at rate 0 are left out
                // of every note sum.
                object sc_debit_note_amt = debitNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sng_debit_note_amt = debitNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object ng_debit_note_amt = sng_debit_note_amt;
                object cess_debit_note_amt = debitNotes_Supplier.Compute("SUM(cess)", "gst_rate<>0");

                object sc_credit_note_amt = creditNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sng_credit_note_amt = creditNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object ng_credit_note_amt = sng_credit_note_amt;
                object cess_credit_note_amt = creditNotes_Supplier.Compute("SUM(cess)", "gst_rate<>0");


                // Row 8 is purchase tax, minus supplier debit notes, plus supplier credit notes,
                // with DBNull counted as 0 in each term. Example: SGST of 1,000 on purchases, 80
                // on debit notes and 30 on credit notes gives 1,000 - 80 + 30 = 950 in both E8 and
                // F8.
                xlRange.Cells[8, 5] = (cgst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_t))
                    - (ng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_debit_note_amt))
                    + (ng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_credit_note_amt))
                    ;//CGST

                xlRange.Cells[8, 6] = (sgst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_t))
                    - (sng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_debit_note_amt))
                    + (sng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_credit_note_amt))
                    ;//SGST

                // IGST uses the 'C' tax_code note sums, so it nets only the notes that were left
                // out of the CGST and SGST columns.
                xlRange.Cells[8, 7] = (igst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_t))
                    - (sc_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_debit_note_amt))
                    + (sc_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_credit_note_amt))
                    ;//IGST

                xlRange.Cells[8, 8] = (cess_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_t))
                    - (cess_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_debit_note_amt))
                    + (cess_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_credit_note_amt))
                    ;//CESS


                // Rows 9 and 10 take the 6B_C and 6B_E query sums as they are, with no note
                // adjustment.
                DataTable purchaseInvoiceTable_6b_c = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_C(fromDate, toDate);

                object igst_6b_c = purchaseInvoiceTable_6b_c.Compute("SUM(igst)", "");
                object sgst_6b_c = purchaseInvoiceTable_6b_c.Compute("SUM(sgst)", "");
                object cgst_6b_c = sgst_6b_c;
                object cess_6b_c = purchaseInvoiceTable_6b_c.Compute("SUM(cess)", "");

                xlRange.Cells[9, 5] = cgst_6b_c == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_c);
                xlRange.Cells[9, 6] = sgst_6b_c == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_c);
                xlRange.Cells[9, 7] = igst_6b_c == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_c);
                xlRange.Cells[9, 8] = cess_6b_c == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_c);

                DataTable purchaseInvoiceTable_6b_e = new JalsaVan.DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_E(fromDate, toDate);

                object igst_6b_e = purchaseInvoiceTable_6b_e.Compute("SUM(igst)", "");
                object sgst_6b_e = purchaseInvoiceTable_6b_e.Compute("SUM(sgst)", "");
                object cgst_6b_e = sgst_6b_e;
                object cess_6b_e = purchaseInvoiceTable_6b_e.Compute("SUM(cess)", "");

                xlRange.Cells[10, 5] = cgst_6b_e == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_e);
                xlRange.Cells[10, 6] = sgst_6b_e == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_e);
                xlRange.Cells[10, 7] = igst_6b_e == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_e);
                xlRange.Cells[10, 8] = cess_6b_e == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_e);

                



                //---------9 Tax Paid--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["9 Tax Paid"];
                // Writes the running outward totals into D7 to D10, in IGST, CGST, SGST, cess
                // order. These totals are net of customer credit notes and include customer debit
                // notes.
                xlRange = xlWorksheet.Range["A1", "K15"];

                xlRange.Cells[7, 4] = igst_tax_adjustment;
                xlRange.Cells[8, 4] = cgst_tax_adjustment;
                xlRange.Cells[9, 4] = sgst_tax_adjustment;
                xlRange.Cells[10, 4] = cess_tax_adjustment;

                //---------HSN Outward--------
                DataTable saleHSNTable = GetSaleHSNDataTable(fromDate, toDate);
                // Clone copies only the column schema, giving an empty table to fill on the merge
                // path. On the other path it is replaced by the loaded table itself.
                DataTable mergedSaleHSNDatatable = saleHSNTable.Clone();


                // With the flag off, the sale HSN rows go to the sheet as the helper returned
                // them, with no note data.
                if (_adjustCNDNinHSN == false)
                {
                    mergedSaleHSNDatatable = saleHSNTable;
                }
                else
                {
                    // Customer note HSN rows come from helpers that use the same eleven-column
                    // projection as sales, so the three tables line up column for column.
                    DataTable cnSaleHSNTable = GetCreditNoteCustomerHSNDataTable(fromDate, toDate);
                    DataTable dnSaleHSNTable = GetDebitNoteCustomerHSNDataTable(fromDate, toDate);



                    DataTable bigmergedSaleHSNDatatable1 = saleHSNTable.Clone();

                    // The projected tables have no primary key, so Merge appends rows rather than
                    // matching them. Lines that share a key therefore stay separate until they are
                    // summed below.
                    bigmergedSaleHSNDatatable1.Merge(saleHSNTable);
                    bigmergedSaleHSNDatatable1.Merge(cnSaleHSNTable);
                    bigmergedSaleHSNDatatable1.Merge(dnSaleHSNTable);

                    DataView view1= new DataView(bigmergedSaleHSNDatatable1);

                    // Distinct over the four key columns yields one row for each hsn, gst_rate,
                    // description and uqc combination found in sales or notes. A key that appears
                    // only in a note still gets an output row.
                    DataTable distinctValues1= view1.ToTable(true, "hsn", "gst_rate", "description", "uqc"); // Use ToTable with distinct
                   

                    foreach (DataRow dr in distinctValues1.Rows)
                    {
                        // Each output row starts with quantity and all amounts at zero, then
                        // accumulates its matching rows. Concessional is set to an empty string
                        // rather than left null.
                        DataRow newRow = mergedSaleHSNDatatable.NewRow();
                        newRow["hsn"] = dr["hsn"];
                        newRow["description"] = dr["description"];

                        newRow["uqc"] = dr["uqc"];
                        newRow["total_qty"] = 0;
                        newRow["taxable_amt"] = 0;
                        newRow["Concessional"] = "";
                        newRow["gst_rate"] = dr["gst_rate"];
                        newRow["igst"] = 0;
                        newRow["cgst"] = 0;
                        newRow["sgst"] = 0;
                        newRow["cess"] = 0;

                        // The filter is built as text, with hsn quoted as a string and gst_rate
                        // inserted unquoted in its string form. Example: hsn 3004 at rate 12 gives
                        // "hsn='3004' AND gst_rate=12 AND ...". Rows are picked by all four values of
                        // the distinct row, so each row of sale and note lines is summed once.
                        DataRow[] matchingRows = bigmergedSaleHSNDatatable1.Select("hsn='" + dr["hsn"] + "' AND gst_rate=" + dr["gst_rate"] + " AND description='" + Convert.ToString(dr["description"]).Replace("'", "''") + "' AND uqc='" + Convert.ToString(dr["uqc"]).Replace("'", "''") + "'" );

                        // Values are added as stored, so each key's total is the sum of its sale
                        // and note figures, with whatever sign each source row carries. Example: a
                        // sale with taxable_amt 1,000 and a note under the same key stored as 200
                        // give 1,200; the same note stored as -200 gives 800. A DBNull in any
                        // summed column makes Convert.ToDecimal throw into the catch.
                        foreach(DataRow matchingRow in matchingRows)
                        {
                            newRow["total_qty"] = Convert.ToDecimal(newRow["total_qty"]) + Convert.ToDecimal(matchingRow["total_qty"]);
                            newRow["taxable_amt"] = Convert.ToDecimal(newRow["taxable_amt"]) + Convert.ToDecimal(matchingRow["taxable_amt"]);
                            newRow["igst"] = Convert.ToDecimal(newRow["igst"]) + Convert.ToDecimal(matchingRow["igst"]);
                            newRow["cgst"] = Convert.ToDecimal(newRow["cgst"]) + Convert.ToDecimal(matchingRow["cgst"]);
                            newRow["sgst"] = Convert.ToDecimal(newRow["sgst"]) + Convert.ToDecimal(matchingRow["sgst"]);
                            newRow["cess"] = Convert.ToDecimal(newRow["cess"]) + Convert.ToDecimal(matchingRow["cess"]);
                        }

                        mergedSaleHSNDatatable.Rows.Add(newRow);


                    }


                }

                // Every export requires the template to contain a sheet with exactly this name.
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["17 HSN Outward"];
                // The block is written from B6 downward. The bottom bound, count + 10, does not
                // limit the writes, because Cells indexes may run past the range.
                xlRange = xlWorksheet.Range["B6", "B" + (mergedSaleHSNDatatable.Rows.Count + 10)];

                // Writes one cell at a time, so a table of n rows costs 11 × n interop calls.
                // Example: with 300 HSN rows, that is 3,300 writes.
                for (int i = 0; i < mergedSaleHSNDatatable.Rows.Count; i++)
                {
                    for (int j = 0; j < mergedSaleHSNDatatable.Columns.Count; j++)
                    {
                        // Cells[i+1, j+1] on a range whose top-left is B6 puts table row i on
                        // sheet row 6 + i and column j at B + j. Example: i = 2, j = 3 lands at
                        // E8. Column 0 is hsn, which is written as a trimmed string; the other
                        // columns are written as their stored values.
                        if(j==0)
                            xlRange.Cells[i + 1, j + 1] = Convert.ToString(mergedSaleHSNDatatable.Rows[i][j]).Trim();
                        else
                            xlRange.Cells[i + 1, j + 1] = mergedSaleHSNDatatable.Rows[i][j];
                    }
                }

                //---------HSN Inward--------
                DataTable purchaseHSNTable = GetPurchaseHSNDataTable(fromDate, toDate);
                // Inward HSN follows the same two paths as outward, using purchase rows and
                // supplier note rows.
                DataTable mergedPurchaseHSNDatatable = purchaseHSNTable.Clone();

                if (_adjustCNDNinHSN == false)
                {
                    mergedPurchaseHSNDatatable = purchaseHSNTable;
                }
                else
                {
                    // Supplier note HSN rows come from GSTR2 adapter queries, the same source the
                    // purchase HSN helper uses.
                    DataTable cnPurchaseHSNTable = GetCreditNoteSupplierHSNDataTable(fromDate, toDate);
                    DataTable dnPurchaseHSNTable = GetDebitNoteSupplierHSNDataTable(fromDate, toDate);

                    DataTable bigmergedPurchaseHSNDatatable1 = purchaseHSNTable.Clone();

                    bigmergedPurchaseHSNDatatable1.Merge(purchaseHSNTable);
                    bigmergedPurchaseHSNDatatable1.Merge(cnPurchaseHSNTable);
                    bigmergedPurchaseHSNDatatable1.Merge(dnPurchaseHSNTable);

                    DataView view2 = new DataView(bigmergedPurchaseHSNDatatable1);

                    // As on the sale side, the key is hsn, gst_rate, description and uqc, and each
                    // distinct key becomes one summed output row.
                    DataTable distinctValues2 = view2.ToTable(true, "hsn", "gst_rate", "description", "uqc"); // Use ToTable with distinct

                    foreach (DataRow dr in distinctValues2.Rows)
                    {
                        DataRow newRow = mergedPurchaseHSNDatatable.NewRow();
                        newRow["hsn"] = dr["hsn"];
                        newRow["description"] = dr["description"];

                        newRow["uqc"] = dr["uqc"];
                        newRow["total_qty"] = 0;
                        newRow["taxable_amt"] = 0;
                        newRow["Concessional"] = "";
                        newRow["gst_rate"] = dr["gst_rate"];
                        newRow["igst"] = 0;
                        newRow["cgst"] = 0;
                        newRow["sgst"] = 0;
                        newRow["cess"] = 0;

                        // This filter is built the same way as the sale merge filter: hsn is
                        // quoted, gst_rate is inserted unquoted, and quotes in description and uqc
                        // are doubled.
                        DataRow[] matchingRows = bigmergedPurchaseHSNDatatable1.Select("hsn='" + dr["hsn"] + "' AND gst_rate=" + dr["gst_rate"] + " AND description='" + Convert.ToString(dr["description"]).Replace("'", "''") + "' AND uqc='" + Convert.ToString(dr["uqc"]).Replace("'", "''") + "'");

                        foreach (DataRow matchingRow in matchingRows)
                        {
                            newRow["total_qty"] = Convert.ToDecimal(newRow["total_qty"]) + Convert.ToDecimal(matchingRow["total_qty"]);
                            newRow["taxable_amt"] = Convert.ToDecimal(newRow["taxable_amt"]) + Convert.ToDecimal(matchingRow["taxable_amt"]);
                            newRow["igst"] = Convert.ToDecimal(newRow["igst"]) + Convert.ToDecimal(matchingRow["igst"]);
                            newRow["cgst"] = Convert.ToDecimal(newRow["cgst"]) + Convert.ToDecimal(matchingRow["cgst"]);
                            newRow["sgst"] = Convert.ToDecimal(newRow["sgst"]) + Convert.ToDecimal(matchingRow["sgst"]);
                            newRow["cess"] = Convert.ToDecimal(newRow["cess"]) + Convert.ToDecimal(matchingRow["cess"]);
                        }

                        mergedPurchaseHSNDatatable.Rows.Add(newRow);


                    }

                }

                // This sheet name must also exist in the template. Rows are placed exactly as on
                // the outward sheet: from B6 down and to the right, one sheet row per table row.
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["18 HSN Inward"];
                xlRange = xlWorksheet.Range["B6", "B" + (mergedPurchaseHSNDatatable.Rows.Count + 10)];

                for (int i = 0; i < mergedPurchaseHSNDatatable.Rows.Count; i++)
                {
                    for (int j = 0; j < mergedPurchaseHSNDatatable.Columns.Count; j++)
                    {
                        if (j == 0)
                            xlRange.Cells[i + 1, j + 1] = Convert.ToString(mergedPurchaseHSNDatatable.Rows[i][j]).Trim();
                        else
                            xlRange.Cells[i + 1, j + 1] = mergedPurchaseHSNDatatable.Rows[i][j];
                    }
                }





                // Shows Excel with the filled workbook, which this method does not save; saving or
                // discarding is left to the user.
                xlApp.Visible = true;

                try
                {
                    // This method runs on a background task, so the close is marshalled to the UI
                    // thread with BeginInvoke. Setting excelLoaded in the same call lets
                    // FormClosing accept the close. The empty catch covers BeginInvoke throwing,
                    // for instance when the form's handle no longer exists.
                    this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); } ));
                }
                catch { }
                

                // Clearing the locals does not shut Excel. The application keeps running, visible,
                // with the workbook open.
                xlWorksheet = null;
                xlWorkbook = null;
                xlApp = null;

                excelLoaded = true;

                
            }
            catch (Exception ex)
            {
                // The exception's full text is searched. A COMException carrying 0x80040154 is
                // reported as Excel not being installed. 0x80004005 together with the word Column
                // gets a prompt to run the software update. Anything else shows the whole
                // exception.
                if(Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.","", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else if(Convert.ToString(ex).Contains("0x80004005") && Convert.ToString(ex).Contains("Column"))
                    MessageBox.Show("Please run SOFTWARE UPDATE in UTILITY menu before generating report.\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show(ex.ToString());

                // Excel is made visible if it was created, so a partly filled workbook is not left
                // running hidden.
                if (xlApp != null) xlApp.Visible = true;
                xlWorksheet = null;
                xlWorkbook = null;
                xlApp = null;

                // The form still closes after a failure, once the message box above is dismissed,
                // because MessageBox.Show blocks this background task until then.
                this.BeginInvoke(new Action(() => {excelLoaded = true; this.Close(); } ));
            }
        }


        /// <summary>
        /// Fills the layout that has no 9 Tax Paid sheet. Instead of GSTR9 queries, it sums period
        /// tables of sales, item-wise purchases and all four note kinds, filtering them itself. Its
        /// 4 Outward note rows and 5 Outward rows sit at different rows from ExportGSTR9. After
        /// writing the HSN sheets, it restores automatic calculation, shows Excel and saves the
        /// workbook in place.
        /// </summary>
        public void ExportGSTR9New(string saveFilePath, UserInputParameters userInputParameters)
        {
            decimal sgst_tax_adjustment = 0;
            decimal cgst_tax_adjustment = 0;
            decimal igst_tax_adjustment = 0;
            decimal cess_tax_adjustment = 0;

            decimal sgst_tax_adjustment_SEZ = 0;
            decimal cgst_tax_adjustment_SEZ = 0;
            decimal igst_tax_adjustment_SEZ = 0;
            decimal cess_tax_adjustment_SEZ = 0;

            Excel.Application xlApp = null;
            Excel.Workbook xlWorkbook = null;
            Excel._Worksheet xlWorksheet = null;
            Excel.Range xlRange = null;
            try
            {

                DateTime fromDate = userInputParameters.Period.FromDate;
                DateTime toDate = userInputParameters.Period.ToDate;

                object misValue = System.Reflection.Missing.Value;
                xlApp = new Excel.Application();
                xlApp.Visible = false;
                xlWorkbook = xlApp.Workbooks.Open(saveFilePath, misValue, false, misValue, misValue, misValue, true, misValue, misValue, misValue, misValue, misValue, false, misValue, misValue);

                // Switches this Excel instance to manual calculation, so the many single-cell
                // writes below do not each trigger a recalculation. The mode is switched back
                // before Excel is shown.
                xlApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;


                //saleDataTable
                DataSetStockist.GSTWiseSaleInvoicesDataTable saleDataTable = new DataSetStockist.GSTWiseSaleInvoicesDataTable();
                JalsaVan.DataSetStockistTableAdapters.GSTWiseSaleInvoicesTableAdapter adapter1 = new JalsaVan.DataSetStockistTableAdapters.GSTWiseSaleInvoicesTableAdapter();
                // Sales for the period feed 4 Outward rows 7 and 8, and the rate-0 total in 5
                // Outward.
                adapter1.FillByPeriod(saleDataTable,fromDate,toDate);



                //Cr-Dr Notes
                DataSetStockist.CrDrNoteDataTable creditNotes_Customer = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter5 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                // Customer credit and debit notes feed 4 Outward rows 15 and 16, and 5 Outward
                // rows 14 and 15.
                adapter5.Fill_CreditNote_Cust(creditNotes_Customer, fromDate, toDate);

                DataSetStockist.CrDrNoteDataTable debitNotes_Customer = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter2 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                adapter2.Fill_DebitNote_Cust(debitNotes_Customer, fromDate, toDate);


                //purchaseDataTable
                DataSetStockist.ItemWisePurchaseDataTable purchaseDataTable = new DataSetStockist.ItemWisePurchaseDataTable();
                JalsaVan.DataSetStockistTableAdapters.ItemWisePurchaseTableAdapter adapter3 = new JalsaVan.DataSetStockistTableAdapters.ItemWisePurchaseTableAdapter();
                // Item-wise purchases feed 6 ITC availed rows 8 to 10. The item_gst_type column
                // decides which row each purchase goes to.
                adapter3.FillByPeriod(purchaseDataTable,fromDate,toDate);

                //Cr-Dr Notes
                DataSetStockist.CrDrNoteDataTable debitNotes_Supplier = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter6 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                // Supplier notes adjust only 6 ITC availed row 8.
                adapter6.Fill_DebitNote_Supp(debitNotes_Supplier, fromDate, toDate);

                
                DataSetStockist.CrDrNoteDataTable creditNotes_Supplier = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter4 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                adapter4.Fill_CreditNote_Supp(creditNotes_Supplier, fromDate, toDate);





                //---------Home--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["Home"];
                xlRange = xlWorksheet.Range["B7", "D7"];

                // Same Home cells as ExportGSTR9: B7 gets the GSTIN, and D7 gets the year label
                // for start years 2017 to 2020.
                xlRange.Cells[1, 1] = Firm.FirmGSTIN;
                if(Firm.FirmYear.Substring(0,4)=="2017")
                    xlRange.Cells[1, 3] = "2017-18";
                else if (Firm.FirmYear.Substring(0, 4) == "2018")
                    xlRange.Cells[1, 3] = "2018-19";
                else if (Firm.FirmYear.Substring(0, 4) == "2019")
                    xlRange.Cells[1, 3] = "2019-20";
                else if (Firm.FirmYear.Substring(0, 4) == "2020")
                    xlRange.Cells[1, 3] = "2020-21";

                //---------4 Outward--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["4 Outward"];
                xlRange = xlWorksheet.Range["A1", "K25"];

                // customer_gstin='' selects sales with an empty GSTIN for row 7; row 8 below uses
                // <>'' for the others. Rows at rate 0 are left out of both and summed into 5
                // Outward instead. The tax_code split into IGST and SGST follows the same rule as
                // the note sums.
                object taxable_4a = saleDataTable.Compute("SUM(taxable_amount)", "customer_gstin='' AND gst_rate<>0");
                object igst_4a = saleDataTable.Compute("SUM(tax1_amt)", "customer_gstin='' AND tax_code='C' AND gst_rate<>0");
                object sgst_4a = saleDataTable.Compute("SUM(tax1_amt)", "customer_gstin='' AND tax_code<>'C' AND gst_rate<>0");
                object cgst_4a = sgst_4a;
                object cess_4a = saleDataTable.Compute("SUM(cess_amt)", "customer_gstin='' AND gst_rate<>0");

                xlRange.Cells[7, 6] = taxable_4a == DBNull.Value ? 0 : Convert.ToDecimal(taxable_4a);
                xlRange.Cells[7, 7] = cgst_4a == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4a);
                xlRange.Cells[7, 8] = sgst_4a == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4a);
                xlRange.Cells[7, 9] = igst_4a == DBNull.Value ? 0 : Convert.ToDecimal(igst_4a);
                xlRange.Cells[7, 10] = cess_4a == DBNull.Value ? 0 : Convert.ToDecimal(cess_4a);

                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_4a == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4a));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_4a == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4a));
                igst_tax_adjustment = igst_tax_adjustment + (igst_4a == DBNull.Value ? 0 : Convert.ToDecimal(igst_4a));
                cess_tax_adjustment = cess_tax_adjustment + (cess_4a == DBNull.Value ? 0 : Convert.ToDecimal(cess_4a));

                // Row 8 takes rate-nonzero sales whose customer_gstin is not empty, in the same F
                // to J columns as row 7.
                object taxable_4b = saleDataTable.Compute("SUM(taxable_amount)", "customer_gstin<>'' AND gst_rate<>0");
                object igst_4b = saleDataTable.Compute("SUM(tax1_amt)", "customer_gstin<>'' AND tax_code='C' AND gst_rate<>0");
                object sgst_4b = saleDataTable.Compute("SUM(tax1_amt)", "customer_gstin<>'' AND tax_code<>'C' AND gst_rate<>0");
                object cgst_4b = sgst_4b;
                object cess_4b = saleDataTable.Compute("SUM(cess_amt)", "customer_gstin<>'' AND gst_rate<>0");

                xlRange.Cells[8, 6] = taxable_4b == DBNull.Value ? 0 : Convert.ToDecimal(taxable_4b);
                xlRange.Cells[8, 7] = cgst_4b == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4b);
                xlRange.Cells[8, 8] = sgst_4b == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4b);
                xlRange.Cells[8, 9] = igst_4b == DBNull.Value ? 0 : Convert.ToDecimal(igst_4b);
                xlRange.Cells[8, 10] = cess_4b == DBNull.Value ? 0 : Convert.ToDecimal(cess_4b);

                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_4b == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4b));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_4b == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4b));
                igst_tax_adjustment = igst_tax_adjustment + (igst_4b == DBNull.Value ? 0 : Convert.ToDecimal(igst_4b));
                cess_tax_adjustment = cess_tax_adjustment + (cess_4b == DBNull.Value ? 0 : Convert.ToDecimal(cess_4b));

                // Customer credit notes at nonzero rates go to row 15, one row higher than the 4I
                // row in ExportGSTR9.
                object taxable_4i = creditNotes_Customer.Compute("SUM(taxable_amt)", "gst_rate<>0");
                object igst_4i = creditNotes_Customer.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sgst_4i = creditNotes_Customer.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object cgst_4i = sgst_4i;
                object cess_4i = creditNotes_Customer.Compute("SUM(cess)", "gst_rate<>0");

                xlRange.Cells[15, 6] = taxable_4i == DBNull.Value ? 0 : Convert.ToDecimal(taxable_4i);
                xlRange.Cells[15, 7] = cgst_4i == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4i);
                xlRange.Cells[15, 8] = sgst_4i == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4i);
                xlRange.Cells[15, 9] = igst_4i == DBNull.Value ? 0 : Convert.ToDecimal(igst_4i);
                xlRange.Cells[15, 10] = cess_4i == DBNull.Value ? 0 : Convert.ToDecimal(cess_4i);

                cgst_tax_adjustment = cgst_tax_adjustment - (cgst_4i == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4i));
                sgst_tax_adjustment = sgst_tax_adjustment - (sgst_4i == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4i));
                igst_tax_adjustment = igst_tax_adjustment - (igst_4i == DBNull.Value ? 0 : Convert.ToDecimal(igst_4i));
                cess_tax_adjustment = cess_tax_adjustment - (cess_4i == DBNull.Value ? 0 : Convert.ToDecimal(cess_4i));


                // Customer debit notes at nonzero rates go to row 16.
                object taxable_4j = debitNotes_Customer.Compute("SUM(taxable_amt)", "gst_rate<>0");
                object igst_4j = debitNotes_Customer.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sgst_4j = debitNotes_Customer.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object cgst_4j = sgst_4j;
                object cess_4j = debitNotes_Customer.Compute("SUM(cess)", "gst_rate<>0");

                xlRange.Cells[16, 6] = taxable_4j == DBNull.Value ? 0 : Convert.ToDecimal(taxable_4j);
                xlRange.Cells[16, 7] = cgst_4j == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4j);
                xlRange.Cells[16, 8] = sgst_4j == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4j);
                xlRange.Cells[16, 9] = igst_4j == DBNull.Value ? 0 : Convert.ToDecimal(igst_4j);
                xlRange.Cells[16, 10] = cess_4j == DBNull.Value ? 0 : Convert.ToDecimal(cess_4j);

                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_4j == DBNull.Value ? 0 : Convert.ToDecimal(cgst_4j));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_4j == DBNull.Value ? 0 : Convert.ToDecimal(sgst_4j));
                igst_tax_adjustment = igst_tax_adjustment + (igst_4j == DBNull.Value ? 0 : Convert.ToDecimal(igst_4j));
                cess_tax_adjustment = cess_tax_adjustment + (cess_4j == DBNull.Value ? 0 : Convert.ToDecimal(cess_4j));


                //---------5 Outward--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["5 Outward"];
                xlRange = xlWorksheet.Range["A1", "I24"];

                // Rate-0 amounts go to column D: sales to D11, customer credit notes to D14 and
                // customer debit notes to D15.
                var amount5d = saleDataTable.Compute("SUM(taxable_amount)", "gst_rate=0");

                xlRange.Cells[11, 4] = amount5d == DBNull.Value ? 0 : Convert.ToDecimal(amount5d);

                var amount5e = creditNotes_Customer.Compute("SUM(taxable_amt)", "gst_rate=0");

                xlRange.Cells[14, 4] = amount5e == DBNull.Value ? 0 : Convert.ToDecimal(amount5e);

                var amount5f = debitNotes_Customer.Compute("SUM(taxable_amt)", "gst_rate=0");

                xlRange.Cells[15, 4] = amount5f == DBNull.Value ? 0 : Convert.ToDecimal(amount5f);



                //---------6 ITC availed--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["6 ITC availed"];
                xlRange = xlWorksheet.Range["A1", "I32"];

                // Row 8 takes purchases whose item_gst_type is neither 'C' nor 'E'. Rows 9 and 10
                // below take 'C' and 'E' respectively, so these three filters split the
                // rate-nonzero purchase rows by item_gst_type.
                object igst_6b_t = purchaseDataTable.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0 AND (item_gst_type<>'C' AND item_gst_type<>'E')");
                object sgst_6b_t = purchaseDataTable.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0 AND (item_gst_type<>'C' AND item_gst_type<>'E')");
                object cgst_6b_t = sgst_6b_t;
                object cess_6b_t = purchaseDataTable.Compute("SUM(cess_amt)", "gst_rate<>0 AND (item_gst_type<>'C' AND item_gst_type<>'E')");

                object sc_debit_note_amt = debitNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sng_debit_note_amt = debitNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object ng_debit_note_amt = sng_debit_note_amt;
                object cess_debit_note_amt = debitNotes_Supplier.Compute("SUM(cess)", "gst_rate<>0");

                object sc_credit_note_amt = creditNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sng_credit_note_amt = creditNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object ng_credit_note_amt = sng_credit_note_amt;
                object cess_credit_note_amt = creditNotes_Supplier.Compute("SUM(cess)", "gst_rate<>0");


                // As in ExportGSTR9, row 8 nets supplier notes into purchase tax. All supplier
                // notes adjust this row, since their filters ignore item_gst_type, while rows 9
                // and 10 get no note adjustment.
                xlRange.Cells[8, 5] = (cgst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_t))
                    - (ng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_debit_note_amt))
                    + (ng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_credit_note_amt))
                    ;//CGST

                xlRange.Cells[8, 6] = (sgst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_t))
                    - (sng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_debit_note_amt))
                    + (sng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_credit_note_amt))
                    ;//SGST

                xlRange.Cells[8, 7] = (igst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_t))
                    - (sc_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_debit_note_amt))
                    + (sc_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_credit_note_amt))
                    ;//IGST

                xlRange.Cells[8, 8] = (cess_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_t))
                    - (cess_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_debit_note_amt))
                    + (cess_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_credit_note_amt))
                    ;//CESS



                cgst_tax_adjustment_SEZ = cgst_tax_adjustment_SEZ + (cgst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_t))
                    - (ng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_debit_note_amt))
                    + (ng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_credit_note_amt));

                sgst_tax_adjustment_SEZ = sgst_tax_adjustment_SEZ + (sgst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_t))
                    - (sng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_debit_note_amt))
                    + (sng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_credit_note_amt));

                igst_tax_adjustment_SEZ = igst_tax_adjustment_SEZ + (igst_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_t))
                    - (sc_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_debit_note_amt))
                    + (sc_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_credit_note_amt));

                cess_tax_adjustment_SEZ = cess_tax_adjustment_SEZ + (cess_6b_t == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_t))
                    - (cess_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_debit_note_amt))
                    + (cess_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_credit_note_amt));


                // For capital good purchases
                object igst_6b_t_cg = purchaseDataTable.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0 AND item_gst_type='C'");
                object sgst_6b_t_cg = purchaseDataTable.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0 AND item_gst_type='C'");
                object cgst_6b_t_cg = sgst_6b_t_cg;
                object cess_6b_t_cg = purchaseDataTable.Compute("SUM(cess_amt)", "gst_rate<>0 AND item_gst_type='C'");

                // Purchases with item_gst_type 'C' go to E9 to H9 in CGST, SGST, IGST, cess order.
                xlRange.Cells[9, 5] = cgst_6b_t_cg == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_t_cg);
                xlRange.Cells[9, 6] = sgst_6b_t_cg == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_t_cg);
                xlRange.Cells[9, 7] = igst_6b_t_cg == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_t_cg);
                xlRange.Cells[9, 8] = cess_6b_t_cg == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_t_cg);

                cgst_tax_adjustment_SEZ = cgst_tax_adjustment_SEZ + (cgst_6b_t_cg == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_t_cg));
                sgst_tax_adjustment_SEZ = sgst_tax_adjustment_SEZ + (sgst_6b_t_cg == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_t_cg));
                igst_tax_adjustment_SEZ = igst_tax_adjustment_SEZ + (igst_6b_t_cg == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_t_cg));
                cess_tax_adjustment_SEZ = cess_tax_adjustment_SEZ + (cess_6b_t_cg == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_t_cg));


                //For SEZ
                object igst_6b_t_sz = purchaseDataTable.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0 AND item_gst_type='E'");
                object sgst_6b_t_sz = purchaseDataTable.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0 AND item_gst_type='E'");
                object cgst_6b_t_sz = sgst_6b_t_sz;
                object cess_6b_t_sz = purchaseDataTable.Compute("SUM(cess_amt)", "gst_rate<>0 AND item_gst_type='E'");

                // Purchases with item_gst_type 'E' go to E10 to H10, unadjusted by notes.
                xlRange.Cells[10, 5] = cgst_6b_t_sz == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_t_sz);
                xlRange.Cells[10, 6] = sgst_6b_t_sz == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_t_sz);
                xlRange.Cells[10, 7] = igst_6b_t_sz == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_t_sz);
                xlRange.Cells[10, 8] = cess_6b_t_sz == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_t_sz);

                cgst_tax_adjustment_SEZ = cgst_tax_adjustment_SEZ + (cgst_6b_t_sz == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b_t_sz));
                sgst_tax_adjustment_SEZ = sgst_tax_adjustment_SEZ + (sgst_6b_t_sz == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b_t_sz));
                igst_tax_adjustment_SEZ = igst_tax_adjustment_SEZ + (igst_6b_t_sz == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b_t_sz));
                cess_tax_adjustment_SEZ = cess_tax_adjustment_SEZ + (cess_6b_t_sz == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b_t_sz));




                //---------HSN Outward--------
                DataTable saleHSNTable = GetSaleHSNDataTable(fromDate, toDate);
                DataTable mergedSaleHSNDatatable = saleHSNTable.Clone();





                // Same merge as in ExportGSTR9. With the flag off, the loaded sale rows are used
                // as they are. With it on, sales and customer note rows are summed per hsn, rate,
                // description and uqc.
                if (_adjustCNDNinHSN == false)
                {
                    mergedSaleHSNDatatable = saleHSNTable;
                }
                else
                {
                    DataTable cnSaleHSNTable = GetCreditNoteCustomerHSNDataTable(fromDate, toDate);
                    DataTable dnSaleHSNTable = GetDebitNoteCustomerHSNDataTable(fromDate, toDate);



                    DataTable bigmergedSaleHSNDatatable1 = saleHSNTable.Clone();

                    bigmergedSaleHSNDatatable1.Merge(saleHSNTable);
                    bigmergedSaleHSNDatatable1.Merge(cnSaleHSNTable);
                    bigmergedSaleHSNDatatable1.Merge(dnSaleHSNTable);

                    DataView view1 = new DataView(bigmergedSaleHSNDatatable1);

                    DataTable distinctValues1 = view1.ToTable(true, "hsn", "gst_rate", "description", "uqc"); // Use ToTable with distinct


                    foreach (DataRow dr in distinctValues1.Rows)
                    {
                        DataRow newRow = mergedSaleHSNDatatable.NewRow();
                        newRow["hsn"] = dr["hsn"];
                        newRow["description"] = dr["description"];

                        newRow["uqc"] = dr["uqc"];
                        newRow["total_qty"] = 0;
                        newRow["taxable_amt"] = 0;
                        newRow["Concessional"] = "";
                        newRow["gst_rate"] = dr["gst_rate"];
                        newRow["igst"] = 0;
                        newRow["cgst"] = 0;
                        newRow["sgst"] = 0;
                        newRow["cess"] = 0;

                        // The filter text is built the same way as in ExportGSTR9's sale merge.
                        DataRow[] matchingRows = bigmergedSaleHSNDatatable1.Select("hsn='" + dr["hsn"] + "' AND gst_rate=" + dr["gst_rate"] + " AND description='" + Convert.ToString(dr["description"]).Replace("'", "''") + "' AND uqc='" + Convert.ToString(dr["uqc"]).Replace("'", "''") + "'");

                        foreach (DataRow matchingRow in matchingRows)
                        {
                            newRow["total_qty"] = Convert.ToDecimal(newRow["total_qty"]) + Convert.ToDecimal(matchingRow["total_qty"]);
                            newRow["taxable_amt"] = Convert.ToDecimal(newRow["taxable_amt"]) + Convert.ToDecimal(matchingRow["taxable_amt"]);
                            newRow["igst"] = Convert.ToDecimal(newRow["igst"]) + Convert.ToDecimal(matchingRow["igst"]);
                            newRow["cgst"] = Convert.ToDecimal(newRow["cgst"]) + Convert.ToDecimal(matchingRow["cgst"]);
                            newRow["sgst"] = Convert.ToDecimal(newRow["sgst"]) + Convert.ToDecimal(matchingRow["sgst"]);
                            newRow["cess"] = Convert.ToDecimal(newRow["cess"]) + Convert.ToDecimal(matchingRow["cess"]);
                        }

                        mergedSaleHSNDatatable.Rows.Add(newRow);


                    }


                }

                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["17 HSN Outward"];
                // Written from B6 onward with hsn trimmed, exactly as in ExportGSTR9.
                xlRange = xlWorksheet.Range["B6", "B" + (mergedSaleHSNDatatable.Rows.Count + 10)];

                for (int i = 0; i < mergedSaleHSNDatatable.Rows.Count; i++)
                {
                    for (int j = 0; j < mergedSaleHSNDatatable.Columns.Count; j++)
                    {
                        if(j==0)
                            xlRange.Cells[i + 1, j + 1] = Convert.ToString(mergedSaleHSNDatatable.Rows[i][j]).Trim();
                        else
                            xlRange.Cells[i + 1, j + 1] = mergedSaleHSNDatatable.Rows[i][j];
                    }
                }
                //---------HSN Inward--------
                DataTable purchaseHSNTable = GetPurchaseHSNDataTable(fromDate, toDate);
                DataTable mergedPurchaseHSNDatatable = purchaseHSNTable.Clone();

                // Inward HSN merge: purchases plus supplier credit and debit note rows, summed per
                // key when the flag is set.
                if (_adjustCNDNinHSN == false)
                {
                    mergedPurchaseHSNDatatable = purchaseHSNTable;
                }
                else
                {
                    DataTable cnPurchaseHSNTable = GetCreditNoteSupplierHSNDataTable(fromDate, toDate);
                    DataTable dnPurchaseHSNTable = GetDebitNoteSupplierHSNDataTable(fromDate, toDate);

                    DataTable bigmergedPurchaseHSNDatatable1 = purchaseHSNTable.Clone();

                    bigmergedPurchaseHSNDatatable1.Merge(purchaseHSNTable);
                    bigmergedPurchaseHSNDatatable1.Merge(cnPurchaseHSNTable);
                    bigmergedPurchaseHSNDatatable1.Merge(dnPurchaseHSNTable);

                    DataView view2 = new DataView(bigmergedPurchaseHSNDatatable1);

                    DataTable distinctValues2 = view2.ToTable(true, "hsn", "gst_rate", "description", "uqc"); // Use ToTable with distinct

                    foreach (DataRow dr in distinctValues2.Rows)
                    {
                        DataRow newRow = mergedPurchaseHSNDatatable.NewRow();
                        newRow["hsn"] = dr["hsn"];
                        newRow["description"] = dr["description"];

                        newRow["uqc"] = dr["uqc"];
                        newRow["total_qty"] = 0;
                        newRow["taxable_amt"] = 0;
                        newRow["Concessional"] = "";
                        newRow["gst_rate"] = dr["gst_rate"];
                        newRow["igst"] = 0;
                        newRow["cgst"] = 0;
                        newRow["sgst"] = 0;
                        newRow["cess"] = 0;

                        DataRow[] matchingRows = bigmergedPurchaseHSNDatatable1.Select("hsn='" + dr["hsn"] + "' AND gst_rate=" + dr["gst_rate"] + " AND description='" + Convert.ToString(dr["description"]).Replace("'", "''") + "' AND uqc='" + Convert.ToString(dr["uqc"]).Replace("'", "''") + "'");

                        foreach (DataRow matchingRow in matchingRows)
                        {
                            newRow["total_qty"] = Convert.ToDecimal(newRow["total_qty"]) + Convert.ToDecimal(matchingRow["total_qty"]);
                            newRow["taxable_amt"] = Convert.ToDecimal(newRow["taxable_amt"]) + Convert.ToDecimal(matchingRow["taxable_amt"]);
                            newRow["igst"] = Convert.ToDecimal(newRow["igst"]) + Convert.ToDecimal(matchingRow["igst"]);
                            newRow["cgst"] = Convert.ToDecimal(newRow["cgst"]) + Convert.ToDecimal(matchingRow["cgst"]);
                            newRow["sgst"] = Convert.ToDecimal(newRow["sgst"]) + Convert.ToDecimal(matchingRow["sgst"]);
                            newRow["cess"] = Convert.ToDecimal(newRow["cess"]) + Convert.ToDecimal(matchingRow["cess"]);
                        }

                        mergedPurchaseHSNDatatable.Rows.Add(newRow);


                    }

                }

                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["18 HSN Inward"];
                // Same placement as the outward sheet: table row i goes to sheet row 6 + i,
                // starting at column B.
                xlRange = xlWorksheet.Range["B6", "B" + (mergedPurchaseHSNDatatable.Rows.Count + 10)];

                for (int i = 0; i < mergedPurchaseHSNDatatable.Rows.Count; i++)
                {
                    for (int j = 0; j < mergedPurchaseHSNDatatable.Columns.Count; j++)
                    {
                        if (j == 0)
                            xlRange.Cells[i + 1, j + 1] = Convert.ToString(mergedPurchaseHSNDatatable.Rows[i][j]).Trim();
                        else
                            xlRange.Cells[i + 1, j + 1] = mergedPurchaseHSNDatatable.Rows[i][j];
                    }
                }





                // Calculation goes back to automatic before Excel is shown, so Excel recalculates
                // the formulas that depend on the cells written while it was manual.
                xlApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                xlApp.Visible = true;

                try
                {
                    // ActiveWorkbook is the workbook this method opened in its new Excel instance,
                    // so the file at saveFilePath is overwritten. A failed save only shows a
                    // message; the form still closes below.
                    xlApp.ActiveWorkbook.Save();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Can not save file" + Environment.NewLine + ex.Message);
                }

                try
                {
                    // Closes the form on the UI thread. excelLoaded is set first so that
                    // FormClosing lets the close through.
                    this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); } ));
                }
                catch { }


                // Excel stays open and visible with the saved workbook; only the local references
                // are cleared.
                xlWorksheet = null;
                xlWorkbook = null;
                xlApp = null;

                excelLoaded = true;


            }
            catch (Exception ex)
            {
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else if (Convert.ToString(ex).Contains("0x80004005") && Convert.ToString(ex).Contains("Column"))
                    MessageBox.Show("Please run SOFTWARE UPDATE in UTILITY menu before generating report.\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show(ex.ToString());

                if (xlApp != null) xlApp.Visible = true;
                xlWorksheet = null;
                xlWorkbook = null;
                xlApp = null;

                // As in the other exports, the form closes after a failure once the message has
                // been dismissed.
                this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); } ));
            }
        }


        /// <summary>
        /// Fills the older layout, whose sheets are PartI to PartIV, HSN_SALE and HSN_PURCHASE. Its
        /// sale and note filters match ExportGSTR9New. PartIII row 7 takes all rate-nonzero
        /// purchases with no item_gst_type split, the running outward totals go to PartIV, and the
        /// HSN tables are written unmerged, whatever _adjustCNDNinHSN holds. It writes under manual
        /// calculation, then restores automatic, shows Excel and saves.
        /// </summary>
        public void ExportGSTR9Old(string saveFilePath, UserInputParameters userInputParameters)
        {
            decimal sgst_tax_adjustment = 0;
            decimal cgst_tax_adjustment = 0;
            decimal igst_tax_adjustment = 0;
            decimal cess_tax_adjustment = 0;

            decimal sgst_tax_adjustment_SEZ = 0;
            decimal cgst_tax_adjustment_SEZ = 0;
            decimal igst_tax_adjustment_SEZ = 0;
            decimal cess_tax_adjustment_SEZ = 0;

            Excel.Application xlApp = null;
            Excel.Workbook xlWorkbook = null;
            Excel._Worksheet xlWorksheet = null;
            Excel.Range xlRange = null;
            try
            {

                DateTime fromDate = userInputParameters.Period.FromDate;
                DateTime toDate = userInputParameters.Period.ToDate;

                object misValue = System.Reflection.Missing.Value;
                xlApp = new Excel.Application();
                xlApp.Visible = false;
                xlWorkbook = xlApp.Workbooks.Open(saveFilePath, misValue, false, misValue, misValue, misValue, true, misValue, misValue, misValue, misValue, misValue, false, misValue, misValue);

                // Manual calculation is used while writing; it is switched back to automatic
                // before Excel is shown and the workbook saved.
                xlApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;

                //saleDataTable
                DataSetStockist.GSTWiseSaleInvoicesDataTable saleDataTable = new DataSetStockist.GSTWiseSaleInvoicesDataTable();
                JalsaVan.DataSetStockistTableAdapters.GSTWiseSaleInvoicesTableAdapter adapter1 = new JalsaVan.DataSetStockistTableAdapters.GSTWiseSaleInvoicesTableAdapter();
                adapter1.FillByPeriod(saleDataTable, fromDate, toDate);



                //Cr-Dr Notes
                DataSetStockist.CrDrNoteDataTable creditNotes_Customer = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter3 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                adapter3.Fill_CreditNote_Cust(creditNotes_Customer, fromDate, toDate);

                DataSetStockist.CrDrNoteDataTable debitNotes_Customer = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter4 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                adapter4.Fill_DebitNote_Cust(debitNotes_Customer, fromDate, toDate);


                //purchaseDataTable
                DataSetStockist.ItemWisePurchaseDataTable purchaseDataTable = new DataSetStockist.ItemWisePurchaseDataTable();
                JalsaVan.DataSetStockistTableAdapters.ItemWisePurchaseTableAdapter adapter5 = new JalsaVan.DataSetStockistTableAdapters.ItemWisePurchaseTableAdapter();
                adapter5.FillByPeriod(purchaseDataTable, fromDate, toDate);

                //Cr-Dr Notes
                DataSetStockist.CrDrNoteDataTable debitNotes_Supplier = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter6 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                adapter6.Fill_DebitNote_Supp(debitNotes_Supplier, fromDate, toDate);


                DataSetStockist.CrDrNoteDataTable creditNotes_Supplier = new DataSetStockist.CrDrNoteDataTable();
                JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter adapter2 = new JalsaVan.DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                adapter2.Fill_CreditNote_Supp(creditNotes_Supplier, fromDate, toDate);






                //---------PartI--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["PartI"];
                // Relative to A1: C3 gets the year label, C4 the GSTIN and C5 the firm name. Only
                // start years 2017 to 2019 set C3; any other year leaves the template value.
                xlRange = xlWorksheet.Range["A1", "C10"];

                xlRange.Cells[4, 3] = Firm.FirmGSTIN;
                xlRange.Cells[5, 3] = Firm.FirmName;
                if (Firm.FirmYear.Substring(0, 4) == "2017")
                    xlRange.Cells[3, 3] = "2017-18";
                else if (Firm.FirmYear.Substring(0, 4) == "2018")
                    xlRange.Cells[3, 3] = "2018-19";
                else if (Firm.FirmYear.Substring(0, 4) == "2019")
                    xlRange.Cells[3, 3] = "2019-20";

                //---------PartII--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["PartII"];
                // Columns C to G hold taxable value, CGST, SGST, IGST and cess. Rows 6 and 7 split
                // sales by empty or filled customer_gstin, rows 14 and 15 take customer credit and
                // debit notes, and rows 26, 29 and 30 take rate-0 amounts.
                xlRange = xlWorksheet.Range["A1", "G40"];

                object taxable_6a = saleDataTable.Compute("SUM(taxable_amount)", "customer_gstin='' AND gst_rate<>0");
                object igst_6a = saleDataTable.Compute("SUM(tax1_amt)", "customer_gstin='' AND tax_code='C' AND gst_rate<>0");
                object sgst_6a = saleDataTable.Compute("SUM(tax1_amt)", "customer_gstin='' AND tax_code<>'C' AND gst_rate<>0");
                object cgst_6a = sgst_6a;
                object cess_6a = saleDataTable.Compute("SUM(cess_amt)", "customer_gstin='' AND gst_rate<>0");

                xlRange.Cells[6, 3] = taxable_6a == DBNull.Value ? 0 : Convert.ToDecimal(taxable_6a);
                xlRange.Cells[6, 4] = cgst_6a == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6a);
                xlRange.Cells[6, 5] = sgst_6a == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6a);
                xlRange.Cells[6, 6] = igst_6a == DBNull.Value ? 0 : Convert.ToDecimal(igst_6a);
                xlRange.Cells[6, 7] = cess_6a == DBNull.Value ? 0 : Convert.ToDecimal(cess_6a);

                // Rows 6, 7 and 15 add to the running totals and row 14 subtracts from them; the
                // results are written to PartIV.
                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_6a == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6a));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_6a == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6a));
                igst_tax_adjustment = igst_tax_adjustment + (igst_6a == DBNull.Value ? 0 : Convert.ToDecimal(igst_6a));
                cess_tax_adjustment = cess_tax_adjustment + (cess_6a == DBNull.Value ? 0 : Convert.ToDecimal(cess_6a));

                object taxable_6b = saleDataTable.Compute("SUM(taxable_amount)", "customer_gstin<>'' AND gst_rate<>0");
                object igst_6b = saleDataTable.Compute("SUM(tax1_amt)", "customer_gstin<>'' AND tax_code='C' AND gst_rate<>0");
                object sgst_6b = saleDataTable.Compute("SUM(tax1_amt)", "customer_gstin<>'' AND tax_code<>'C' AND gst_rate<>0");
                object cgst_6b = sgst_6b;
                object cess_6b = saleDataTable.Compute("SUM(cess_amt)", "customer_gstin<>'' AND gst_rate<>0");

                xlRange.Cells[7, 3] = taxable_6b == DBNull.Value ? 0 : Convert.ToDecimal(taxable_6b);
                xlRange.Cells[7, 4] = cgst_6b == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b);
                xlRange.Cells[7, 5] = sgst_6b == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b);
                xlRange.Cells[7, 6] = igst_6b == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b);
                xlRange.Cells[7, 7] = cess_6b == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b);

                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_6b == DBNull.Value ? 0 : Convert.ToDecimal(cgst_6b));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_6b == DBNull.Value ? 0 : Convert.ToDecimal(sgst_6b));
                igst_tax_adjustment = igst_tax_adjustment + (igst_6b == DBNull.Value ? 0 : Convert.ToDecimal(igst_6b));
                cess_tax_adjustment = cess_tax_adjustment + (cess_6b == DBNull.Value ? 0 : Convert.ToDecimal(cess_6b));

                // Customer credit notes at nonzero rates go to row 14, and their tax is subtracted
                // from the running totals.
                object taxable_9 = creditNotes_Customer.Compute("SUM(taxable_amt)", "gst_rate<>0");
                object igst_9 = creditNotes_Customer.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sgst_9 = creditNotes_Customer.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object cgst_9 = sgst_9;
                object cess_9 = creditNotes_Customer.Compute("SUM(cess)", "gst_rate<>0");

                xlRange.Cells[14, 3] = taxable_9 == DBNull.Value ? 0 : Convert.ToDecimal(taxable_9);
                xlRange.Cells[14, 4] = cgst_9 == DBNull.Value ? 0 : Convert.ToDecimal(cgst_9);
                xlRange.Cells[14, 5] = sgst_9 == DBNull.Value ? 0 : Convert.ToDecimal(sgst_9);
                xlRange.Cells[14, 6] = igst_9 == DBNull.Value ? 0 : Convert.ToDecimal(igst_9);
                xlRange.Cells[14, 7] = cess_9 == DBNull.Value ? 0 : Convert.ToDecimal(cess_9);

                cgst_tax_adjustment = cgst_tax_adjustment - (cgst_9 == DBNull.Value ? 0 : Convert.ToDecimal(cgst_9));
                sgst_tax_adjustment = sgst_tax_adjustment - (sgst_9 == DBNull.Value ? 0 : Convert.ToDecimal(sgst_9));
                igst_tax_adjustment = igst_tax_adjustment - (igst_9 == DBNull.Value ? 0 : Convert.ToDecimal(igst_9));
                cess_tax_adjustment = cess_tax_adjustment - (cess_9 == DBNull.Value ? 0 : Convert.ToDecimal(cess_9));


                // Customer debit notes at nonzero rates go to row 15, and their tax is added to
                // the running totals.
                object taxable_15 = debitNotes_Customer.Compute("SUM(taxable_amt)", "gst_rate<>0");
                object igst_15 = debitNotes_Customer.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sgst_15 = debitNotes_Customer.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object cgst_15 = sgst_15;
                object cess_15 = debitNotes_Customer.Compute("SUM(cess)", "gst_rate<>0");

                xlRange.Cells[15, 3] = taxable_15 == DBNull.Value ? 0 : Convert.ToDecimal(taxable_15);
                xlRange.Cells[15, 4] = cgst_15 == DBNull.Value ? 0 : Convert.ToDecimal(cgst_15);
                xlRange.Cells[15, 5] = sgst_15 == DBNull.Value ? 0 : Convert.ToDecimal(sgst_15);
                xlRange.Cells[15, 6] = igst_15 == DBNull.Value ? 0 : Convert.ToDecimal(igst_15);
                xlRange.Cells[15, 7] = cess_15 == DBNull.Value ? 0 : Convert.ToDecimal(cess_15);

                cgst_tax_adjustment = cgst_tax_adjustment + (cgst_15 == DBNull.Value ? 0 : Convert.ToDecimal(cgst_15));
                sgst_tax_adjustment = sgst_tax_adjustment + (sgst_15 == DBNull.Value ? 0 : Convert.ToDecimal(sgst_15));
                igst_tax_adjustment = igst_tax_adjustment + (igst_15 == DBNull.Value ? 0 : Convert.ToDecimal(igst_15));
                cess_tax_adjustment = cess_tax_adjustment + (cess_15 == DBNull.Value ? 0 : Convert.ToDecimal(cess_15));





                // Rate-0 amounts fill C26 from sales, C29 from customer credit notes and C30 from
                // customer debit notes.
                var amount26 = saleDataTable.Compute("SUM(taxable_amount)", "gst_rate=0");

                xlRange.Cells[26, 3] = amount26 == DBNull.Value ? 0 : Convert.ToDecimal(amount26);

                var amount29 = creditNotes_Customer.Compute("SUM(taxable_amt)", "gst_rate=0");

                xlRange.Cells[29, 3] = amount29 == DBNull.Value ? 0 : Convert.ToDecimal(amount29);

                var amount30 = debitNotes_Customer.Compute("SUM(taxable_amt)", "gst_rate=0");

                xlRange.Cells[30, 3] = amount30 == DBNull.Value ? 0 : Convert.ToDecimal(amount30);



                //---------PartIII--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["PartIII"];
                // Row 7, columns D to G, holds rate-nonzero purchase tax minus supplier debit
                // notes plus supplier credit notes, in CGST, SGST, IGST, cess order, with no
                // item_gst_type split.
                xlRange = xlWorksheet.Range["A1", "G60"];

                object igst_7a = purchaseDataTable.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sgst_7a = purchaseDataTable.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object cgst_7a = sgst_7a;
                object cess_7a = purchaseDataTable.Compute("SUM(cess_amt)", "gst_rate<>0");

                object sc_debit_note_amt = debitNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sng_debit_note_amt = debitNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object ng_debit_note_amt = sng_debit_note_amt;
                object cess_debit_note_amt = debitNotes_Supplier.Compute("SUM(cess)", "gst_rate<>0");

                object sc_credit_note_amt = creditNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object sng_credit_note_amt = creditNotes_Supplier.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object ng_credit_note_amt = sng_credit_note_amt;
                object cess_credit_note_amt = creditNotes_Supplier.Compute("SUM(cess)", "gst_rate<>0");

                xlRange.Cells[7, 4] = (cgst_7a == DBNull.Value ? 0 : Convert.ToDecimal(cgst_7a))
                    - (ng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_debit_note_amt))
                    + (ng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_credit_note_amt))
                    ;//CGST

                xlRange.Cells[7, 5] = (sgst_7a == DBNull.Value ? 0 : Convert.ToDecimal(sgst_7a))
                    - (sng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_debit_note_amt))
                    + (sng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_credit_note_amt))
                    ;//SGST

                xlRange.Cells[7, 6] = (igst_7a == DBNull.Value ? 0 : Convert.ToDecimal(igst_7a))
                    - (sc_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_debit_note_amt))
                    + (sc_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_credit_note_amt))
                    ;//IGST

                xlRange.Cells[7, 7] = (cess_7a == DBNull.Value ? 0 : Convert.ToDecimal(cess_7a))
                    - (cess_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_debit_note_amt))
                    + (cess_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_credit_note_amt))
                    ;//CESS



                cgst_tax_adjustment_SEZ = (cgst_7a == DBNull.Value ? 0 : Convert.ToDecimal(cgst_7a))
                    - (ng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_debit_note_amt))
                    + (ng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(ng_credit_note_amt));

                sgst_tax_adjustment_SEZ = (sgst_7a == DBNull.Value ? 0 : Convert.ToDecimal(sgst_7a))
                    - (sng_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_debit_note_amt))
                    + (sng_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sng_credit_note_amt));

                igst_tax_adjustment_SEZ = (igst_7a == DBNull.Value ? 0 : Convert.ToDecimal(igst_7a))
                    - (sc_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_debit_note_amt))
                    + (sc_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(sc_credit_note_amt));

                cess_tax_adjustment_SEZ = (cess_7a == DBNull.Value ? 0 : Convert.ToDecimal(cess_7a))
                    - (cess_debit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_debit_note_amt))
                    + (cess_credit_note_amt == DBNull.Value ? 0 : Convert.ToDecimal(cess_credit_note_amt));


                //---------PartIV--------
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["PartIV"];
                // PartIV receives the running outward totals in C5 to C8, in IGST, CGST, SGST,
                // cess order. Example: IGST of 400 in row 6, 100 in row 7, 50 in row 14 and 10 in
                // row 15 gives 400 + 100 - 50 + 10 = 460 in C5.
                xlRange = xlWorksheet.Range["A1", "H15"];

                xlRange.Cells[5, 3] = igst_tax_adjustment;
                xlRange.Cells[6, 3] = cgst_tax_adjustment;
                xlRange.Cells[7, 3] = sgst_tax_adjustment;
                xlRange.Cells[8, 3] = cess_tax_adjustment;

                //---------HSN_SALE sheet--------
                DataTable saleHSNTable = GetSaleHSNDataTable(fromDate, toDate);
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["HSN_SALE"];
                // The sale HSN table is written raw from A5: row i goes to sheet row 5 + i and
                // column j to column A + j, with hsn not trimmed. The range end, count + 6, does
                // not bound the writes.
                xlRange = xlWorksheet.Range["A5", "A" + (saleHSNTable.Rows.Count + 6)];

                for (int i = 0; i < saleHSNTable.Rows.Count; i++)
                {
                    for (int j = 0; j < saleHSNTable.Columns.Count; j++)
                    {
                        xlRange.Cells[i + 1, j + 1] = saleHSNTable.Rows[i][j];
                    }
                }
                //---------HSN_PURCHASE sheet--------
                DataTable purchaseHSNTable = GetPurchaseHSNDataTable(fromDate, toDate);
                xlWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["HSN_PURCHASE"];
                // Purchase HSN rows go to HSN_PURCHASE with the same placement from A5, unmerged
                // with supplier notes.
                xlRange = xlWorksheet.Range["A5", "A" + (purchaseHSNTable.Rows.Count + 6)];

                for (int i = 0; i < purchaseHSNTable.Rows.Count; i++)
                {
                    for (int j = 0; j < purchaseHSNTable.Columns.Count; j++)
                    {
                        xlRange.Cells[i + 1, j + 1] = purchaseHSNTable.Rows[i][j];
                    }
                }





                xlApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                xlApp.Visible = true;

                try
                {
                    // Overwrites the file at saveFilePath. A failed save shows a message, and the
                    // form still closes.
                    xlApp.ActiveWorkbook.Save();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Can not save file" + Environment.NewLine + ex.Message);
                }

                try
                {
                    this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); } ));
                }
                catch { }


                xlWorksheet = null;
                xlWorkbook = null;
                xlApp = null;

                excelLoaded = true;


            }
            catch (Exception ex)
            {
                // In this layout only the missing-Excel case gets its own message; every other
                // exception, including column errors, is shown in full.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show(ex.ToString());

                if (xlApp != null) xlApp.Visible = true;
                xlWorksheet = null;
                xlWorkbook = null;
                xlApp = null;

                this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); } ));
            }
        }


        /// <summary>
        /// Loads sale HSN rows for the period and returns a new table with eleven columns, in the
        /// order the HSN sheets expect: hsn, description, uqc, total_qty, taxable_amt,
        /// concessional, gst_rate, igst, cgst, sgst, cess. The export loops write by column index,
        /// so reordering this list moves data between sheet columns. The merge code looks the same
        /// columns up by name.
        /// </summary>
        private DataTable GetSaleHSNDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable saleHSNTable = new DataSetStockist.GSTR1ExcelDataTable();
            JalsaVan.DataSetStockistTableAdapters.GSTR1ExcelTableAdapter adapter = new JalsaVan.DataSetStockistTableAdapters.GSTR1ExcelTableAdapter();
            adapter.Fill_GSTR1_HSN_GSTWise(saleHSNTable, fromDate, toDate);

            // With the flag set, each row's tax is recomputed: igst is central_taxable times the
            // full rate, cgst is state_taxable times half the rate, each rounded to 2 places, and
            // sgst copies cgst. Example: state_taxable 1,000 at rate 18 gives cgst and sgst of
            // 90.00; central_taxable 500 at rate 12 gives igst of 60.00. Math.Round rounds halves
            // to even, so 12.345 becomes 12.34.
            if (_calcGSTonTotalTaxable)
            {
                //CGST adusting on total taxable value
                foreach (DataRow dr in saleHSNTable.Rows)
                {
                    // A DBNull in central_taxable, state_taxable or gst_rate makes
                    // Convert.ToDecimal throw, and the exception surfaces in the calling export's
                    // catch.
                    dr["igst"] = Math.Round(Convert.ToDecimal(dr["central_taxable"]) * Convert.ToDecimal(dr["gst_rate"]) / 100, 2);
                    dr["cgst"] = Math.Round(Convert.ToDecimal(dr["state_taxable"]) * (Convert.ToDecimal(dr["gst_rate"]) / 2) / 100, 2);
                    dr["sgst"] = dr["cgst"];
                }
            }

            // The concessional column is added with no values. The DataView projection then copies
            // only the named columns, in this order, into a new table with no primary key.
            // ToTable(false, ...) keeps every row, duplicates included.
            saleHSNTable.Columns.Add("concessional", typeof(string));
            return new DataView(saleHSNTable).ToTable(false, "hsn", "description", "uqc", "total_qty", "taxable_amt", "concessional", "gst_rate", "igst", "cgst", "sgst", "cess");
        }

        /// <summary>
        /// Same steps as GetSaleHSNDataTable, filled with customer credit note HSN rows, so the
        /// result can be merged with the sale table column for column.
        /// </summary>
        private DataTable GetCreditNoteCustomerHSNDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable saleHSNTable = new DataSetStockist.GSTR1ExcelDataTable();
            JalsaVan.DataSetStockistTableAdapters.GSTR1ExcelTableAdapter adapter = new JalsaVan.DataSetStockistTableAdapters.GSTR1ExcelTableAdapter();
            adapter.Fill_GSTR1_HSN_CN_Cust_GSTWise(saleHSNTable, fromDate, toDate);

            if (_calcGSTonTotalTaxable)
            {
                //CGST adusting on total taxable value
                foreach (DataRow dr in saleHSNTable.Rows)
                {
                    dr["igst"] = Math.Round(Convert.ToDecimal(dr["central_taxable"]) * Convert.ToDecimal(dr["gst_rate"]) / 100, 2);
                    dr["cgst"] = Math.Round(Convert.ToDecimal(dr["state_taxable"]) * (Convert.ToDecimal(dr["gst_rate"]) / 2) / 100, 2);
                    dr["sgst"] = dr["cgst"];
                }
            }

            saleHSNTable.Columns.Add("concessional", typeof(string));
            return new DataView(saleHSNTable).ToTable(false, "hsn", "description", "uqc", "total_qty", "taxable_amt", "concessional", "gst_rate", "igst", "cgst", "sgst", "cess");
        }

        /// <summary>
        /// Same steps and projection as the sale helper, filled with customer debit note HSN rows.
        /// </summary>
        private DataTable GetDebitNoteCustomerHSNDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR1ExcelDataTable saleHSNTable = new DataSetStockist.GSTR1ExcelDataTable();
            JalsaVan.DataSetStockistTableAdapters.GSTR1ExcelTableAdapter adapter = new JalsaVan.DataSetStockistTableAdapters.GSTR1ExcelTableAdapter();
            adapter.Fill_GSTR1_HSN_DN_Cust_GSTWise(saleHSNTable, fromDate, toDate);

            if (_calcGSTonTotalTaxable)
            {
                //CGST adusting on total taxable value
                foreach (DataRow dr in saleHSNTable.Rows)
                {
                    dr["igst"] = Math.Round(Convert.ToDecimal(dr["central_taxable"]) * Convert.ToDecimal(dr["gst_rate"]) / 100, 2);
                    dr["cgst"] = Math.Round(Convert.ToDecimal(dr["state_taxable"]) * (Convert.ToDecimal(dr["gst_rate"]) / 2) / 100, 2);
                    dr["sgst"] = dr["cgst"];
                }
            }

            saleHSNTable.Columns.Add("concessional", typeof(string));
            return new DataView(saleHSNTable).ToTable(false, "hsn", "description", "uqc", "total_qty", "taxable_amt", "concessional", "gst_rate", "igst", "cgst", "sgst", "cess");
        }

        /// <summary>
        /// Purchase counterpart, filled through the GSTR2 adapter and recomputed the same way when
        /// the flag is set. Its projection spells Description and Concessional with capitals,
        /// unlike the supplier note helpers. DataRow lookups by name fall back to a
        /// case-insensitive match when only one column fits, so newRow["description"] still finds
        /// this column.
        /// </summary>
        private DataTable GetPurchaseHSNDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR2ExcelDataTable purchaseHSNTable = new DataSetStockist.GSTR2ExcelDataTable();
            JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter adapter = new JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter();

            adapter.Fill_GSTR2_HSN_GSTWise(purchaseHSNTable, fromDate, toDate);

            if (_calcGSTonTotalTaxable)
            {
                //CGST adusting on total taxable value
                foreach (DataRow dr in purchaseHSNTable.Rows)
                {
                    dr["igst"] = Math.Round(Convert.ToDecimal(dr["central_taxable"]) * Convert.ToDecimal(dr["gst_rate"]) / 100, 2);
                    dr["cgst"] = Math.Round(Convert.ToDecimal(dr["state_taxable"]) * (Convert.ToDecimal(dr["gst_rate"]) / 2) / 100, 2);
                    dr["sgst"] = dr["cgst"];
                }
            }

            purchaseHSNTable.Columns.Add("Concessional", typeof(string));
            return new DataView(purchaseHSNTable).ToTable(false, "hsn", "Description", "uqc", "total_qty", "taxable_amt", "Concessional", "gst_rate", "igst", "cgst", "sgst", "cess");
        }


        /// <summary>
        /// Same steps as the purchase helper, filled with supplier credit note HSN rows and
        /// projected with lowercase names.
        /// </summary>
        private DataTable GetCreditNoteSupplierHSNDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR2ExcelDataTable purchaseHSNTable = new DataSetStockist.GSTR2ExcelDataTable();
            JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter adapter = new JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter();

            adapter.Fill_GSTR2_HSN_CN_Supp_GSTWsie(purchaseHSNTable, fromDate, toDate);

            if (_calcGSTonTotalTaxable)
            {
                //CGST adusting on total taxable value
                foreach (DataRow dr in purchaseHSNTable.Rows)
                {
                    dr["igst"] = Math.Round(Convert.ToDecimal(dr["central_taxable"]) * Convert.ToDecimal(dr["gst_rate"]) / 100, 2);
                    dr["cgst"] = Math.Round(Convert.ToDecimal(dr["state_taxable"]) * (Convert.ToDecimal(dr["gst_rate"]) / 2) / 100, 2);
                    dr["sgst"] = dr["cgst"];
                }
            }

            purchaseHSNTable.Columns.Add("concessional", typeof(string));
            return new DataView(purchaseHSNTable).ToTable(false, "hsn", "description", "uqc", "total_qty", "taxable_amt", "concessional", "gst_rate", "igst", "cgst", "sgst", "cess");
        }


        /// <summary>
        /// Same steps as the purchase helper, filled with supplier debit note HSN rows.
        /// </summary>
        private DataTable GetDebitNoteSupplierHSNDataTable(DateTime fromDate, DateTime toDate)
        {
            DataSetStockist.GSTR2ExcelDataTable purchaseHSNTable = new DataSetStockist.GSTR2ExcelDataTable();
            JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter adapter = new JalsaVan.DataSetStockistTableAdapters.GSTR2ExcelTableAdapter();

            adapter.Fill_GSTR2_HSN_DN_Supp_GSTWise(purchaseHSNTable, fromDate, toDate);

            if (_calcGSTonTotalTaxable)
            {
                //CGST adusting on total taxable value
                foreach (DataRow dr in purchaseHSNTable.Rows)
                {
                    dr["igst"] = Math.Round(Convert.ToDecimal(dr["central_taxable"]) * Convert.ToDecimal(dr["gst_rate"]) / 100, 2);
                    dr["cgst"] = Math.Round(Convert.ToDecimal(dr["state_taxable"]) * (Convert.ToDecimal(dr["gst_rate"]) / 2) / 100, 2);
                    dr["sgst"] = dr["cgst"];
                }
            }

            purchaseHSNTable.Columns.Add("concessional", typeof(string));
            return new DataView(purchaseHSNTable).ToTable(false, "hsn", "description", "uqc", "total_qty", "taxable_amt", "concessional", "gst_rate", "igst", "cgst", "sgst", "cess");
        }

        /// <summary>
        /// Filters only closes whose reason is UserClosing; other reasons pass untouched. A user
        /// close is allowed once an export has set excelLoaded, or once more than three minutes
        /// have passed since Shown; otherwise it is cancelled. Example: with a start at 10:00, a
        /// close at 10:02 is refused and one at 10:04 is allowed.
        /// </summary>
        private void GSTR9ExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Checked first, so the close queued by an export, which sets this flag just
                // before calling Close, is never cancelled.
                if (excelLoaded == true) return;

                if (DateTime.Now - startDateTime > new TimeSpan(0, 3, 0)) //prevent to close if processing time is less than 3 min.
                {
                    return;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }




    }
}
