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
    /// Modal "please wait" form that fills the GSTR-9C template in Excel on a background task and
    /// then closes itself. It shows a marquee because the export reports no progress.
    /// </summary>
    public class GSTR9CExcelExportUI : Form
    {
        private string savePath;
        private UserInputParameters userInput;

        /// <summary>
        /// Set when the form is shown. The closing check uses it to allow a user close once three
        /// minutes have passed, even if the export has not finished.
        /// </summary>
        private DateTime startDateTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Set to true just before the form closes itself. While it stays false,
        /// GSTR9ExcelExportUI_FormClosing refuses a user close.
        /// </summary>
        private bool excelLoaded = false;
        private System.ComponentModel.IContainer components = null;

        public GSTR9CExcelExportUI(string saveFilePath, UserInputParameters userInputParameters)
        {
            InitializeComponent();
            savePath = saveFilePath;
            userInput = userInputParameters;
        }

        private void GSTR9ExcelExportUI_Shown(object sender, EventArgs e)
        {
            try
            {
                // The timestamp is taken before the task starts, so the three-minute limit counts
                // from when the dialog appeared.
                startDateTime = DateTime.Now;
                // The export runs off the UI thread so the marquee keeps animating while Excel and
                // the queries work. The export reaches the form again only through BeginInvoke.
                Task.Factory.StartNew(() => ExportGSTR9C(savePath, userInput));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the file at saveFilePath in a new Excel instance, writes the totals for the period
        /// onto five named sheets, and leaves the workbook open and visible without saving it. Any
        /// failure is reported in a message box, and the dialog is closed either way.
        /// </summary>
        public void ExportGSTR9C(string saveFilePath, UserInputParameters userInputParameters)
        {
            Decimal agginv = 0, aggcgst = 0, aggsgst = 0, aggigst = 0, aggcess = 0;

            Microsoft.Office.Interop.Excel.Application objExcel = null;
            Workbook workBook = null;
            _Worksheet workSheet = null;
            Range range = null;
            try
            {
                string mSaveFile = saveFilePath;
                // Both period dates must be set. A missing date makes the cast throw, and the
                // catch below reports it.
                DateTime mFromDate = (DateTime)userInputParameters.Period.FromDate;
                DateTime mToDate = (DateTime)userInputParameters.Period.ToDate;

                objExcel = new Microsoft.Office.Interop.Excel.Application();
                // The template must already exist at the save path. Cells are written into that
                // open workbook, and saving is left to the user in Excel.
                workBook = objExcel.Workbooks.Open(mSaveFile);

                DataSetStockistTableAdapters.CrDrNoteTableAdapter dsStockistCrDrNoteTableAdapter = new DataSetStockistTableAdapters.CrDrNoteTableAdapter();
                DataSetStockist.CrDrNoteDataTable dtStockistCrDr = new DataSetStockist.CrDrNoteDataTable();
                // Supplier debit notes and credit notes are loaded once here and reused on PT IV
                // (12) and PT IV (14).
                dsStockistCrDrNoteTableAdapter.Fill_DebitNote_Supp(dtStockistCrDr, mFromDate, mToDate);

                DataSetStockist.CrDrNoteDataTable dtStockistCrNote = new DataSetStockist.CrDrNoteDataTable();
                dsStockistCrDrNoteTableAdapter.Fill_CreditNote_Supp(dtStockistCrNote, mFromDate, mToDate);

                // Sheet names must match the template's tab names exactly. An unknown name throws
                // and ends the export through the catch.
                workSheet = (_Worksheet)workBook.Sheets["Home"];
                range = workSheet.Range["A1", "D14"];

                // Cells[row, col] counts from the range's top-left cell A1, so [9, 4] is D9, [10,
                // 4] is D10 and [12, 4] is D12.
                range.Cells[9, 4] = Firm.FirmGSTIN;
                // FirmYear must have at least four characters, or Substring throws. A year outside
                // 2017–2020 leaves D10 as it is in the template.
                if (Firm.FirmYear.Substring(0, 4) == "2017")
                    range.Cells[10, 4] = "2017-18";
                else if (Firm.FirmYear.Substring(0, 4) == "2018")
                    range.Cells[10, 4] = "2018-19";
                else if (Firm.FirmYear.Substring(0, 4) == "2019")
                    range.Cells[10, 4] = "2019-20";
                else if (Firm.FirmYear.Substring(0, 4) == "2020")
                    range.Cells[10, 4] = "2020-21";

                range.Cells[12, 4] = Firm.FirmName;

                workSheet = (_Worksheet)workBook.Sheets["PT II (5)"];
                range = workSheet.Range["A1", "H23"];

                System.Data.DataTable dt1 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4A(mFromDate, mToDate);
                System.Data.DataTable dt2 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4B(mFromDate, mToDate);
                System.Data.DataTable dt3 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4I(mFromDate, mToDate);
                System.Data.DataTable dt4 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_4J(mFromDate, mToDate);
                System.Data.DataTable dt5 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5D(mFromDate, mToDate);
                System.Data.DataTable dt6 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5E(mFromDate, mToDate);
                System.Data.DataTable dt7 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_5F(mFromDate, mToDate);

                // Compute over zero rows returns DBNull, not 0. Every sum below is therefore
                // checked for DBNull before Convert.ToDecimal.
                object OtaxableValue = dt1.Compute("SUM(taxable_amt)", "");
                object OIGST = dt1.Compute("SUM(igst)", "");
                object OSGST = dt1.Compute("SUM(sgst)", "");
                // CGST is not summed. It is taken as equal to the SGST total, and the same rule
                // applies to every "c...gst = s...gst" below.
                object OCGST = OSGST;
                object OCess = dt1.Compute("SUM(cess)", "");

                object dtaxableValue = dt2.Compute("SUM(taxable_amt)", "");
                object dIGST = dt2.Compute("SUM(igst)", "");
                object dSGST = dt2.Compute("SUM(sgst)", "");
                object dCGST = dSGST;
                object dCess = dt2.Compute("SUM(cess)", "");

                object ditaxableValue = dt3.Compute("SUM(taxable_amt)", "");
                object ditIGST = dt3.Compute("SUM(igst)", "");
                object ditSGST = dt3.Compute("SUM(sgst)", "");
                object ditCGST = ditSGST;
                object ditCess = dt3.Compute("SUM(cess)", "");

                object dstaxableValue = dt4.Compute("SUM(taxable_amt)", "");
                object dstIGST = dt4.Compute("SUM(igst)", "");
                object dstSGST = dt4.Compute("SUM(sgst)", "");
                object dstCGST = dstSGST;
                object dstCess = dt4.Compute("SUM(cess)", "");

                object ddtaxableValue = dt5.Compute("SUM(taxable_amt)", "");
                object dztaxableValue = dt6.Compute("SUM(taxable_amt)", "");
                object dntaxableValue = dt7.Compute("SUM(taxable_amt)", "");

                // Running totals: 4A + 4B − 4I + 4J for taxable value and each tax, then 5D, 5E
                // and 5F added to taxable value only. Example: 4A 1000, 4B 200, 4I 50, 4J 30,
                // 5D+5E+5F 100 gives agginv 1280.
                agginv += OtaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(OtaxableValue);
                aggcgst += OCGST == DBNull.Value ? 0 : Convert.ToDecimal(OCGST);
                aggsgst += OSGST == DBNull.Value ? 0 : Convert.ToDecimal(OSGST);
                aggigst += OIGST == DBNull.Value ? 0 : Convert.ToDecimal(OIGST);
                aggcess += OCess == DBNull.Value ? 0 : Convert.ToDecimal(OCess);

                agginv += dtaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(dtaxableValue);
                aggcgst += dCGST == DBNull.Value ? 0 : Convert.ToDecimal(dCGST);
                aggsgst += dSGST == DBNull.Value ? 0 : Convert.ToDecimal(dSGST);
                aggigst += dIGST == DBNull.Value ? 0 : Convert.ToDecimal(dIGST);
                aggcess += dCess == DBNull.Value ? 0 : Convert.ToDecimal(dCess);

                // 4I is the only set subtracted. A sign change here also shifts H6/H22 on PT II
                // (5), G11 on PT II (7) and row 23 on PT III (9).
                agginv -= ditaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(ditaxableValue);
                aggcgst -= ditCGST == DBNull.Value ? 0 : Convert.ToDecimal(ditCGST);
                aggsgst -= ditSGST == DBNull.Value ? 0 : Convert.ToDecimal(ditSGST);
                aggigst -= ditIGST == DBNull.Value ? 0 : Convert.ToDecimal(ditIGST);
                aggcess -= ditCess == DBNull.Value ? 0 : Convert.ToDecimal(ditCess);

                agginv += dstaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(dstaxableValue);
                aggcgst += dstCGST == DBNull.Value ? 0 : Convert.ToDecimal(dstCGST);
                aggsgst += dstSGST == DBNull.Value ? 0 : Convert.ToDecimal(dstSGST);
                aggigst += dstIGST == DBNull.Value ? 0 : Convert.ToDecimal(dstIGST);
                aggcess += dstCess == DBNull.Value ? 0 : Convert.ToDecimal(dstCess);

                agginv += ddtaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(ddtaxableValue);
                agginv += dztaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(dztaxableValue);
                agginv += dntaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(dntaxableValue);

                // H6 and H22 both receive the same total of taxable value plus all taxes.
                range.Cells[6, 8] = agginv + aggcgst + aggsgst + aggigst + aggcess;
                range.Cells[22, 8] = agginv + aggcgst + aggsgst + aggigst + aggcess;

                workSheet = (_Worksheet)workBook.Sheets["PT II (7)"];
                range = workSheet.Range["A1", "G11"];

                // The 5D+5E+5F taxable value again, needed on its own for G7. 5D, 5E and 5F carry
                // no tax amounts here.
                Decimal secondrow = (ddtaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(ddtaxableValue))
                    + (dztaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(dztaxableValue))
                    + (dntaxableValue == DBNull.Value ? 0 : Convert.ToDecimal(dntaxableValue));

                range.Cells[7, 7] = secondrow;
                // G11 = PT II (5) total minus G7. Example: total 1500, secondrow 100 gives 1400.
                range.Cells[11, 7] = agginv + aggcgst + aggsgst + aggigst + aggcess - secondrow;

                workSheet = (_Worksheet)workBook.Sheets["PT III (9)"];
                range = workSheet.Range["A1", "I24"];

                System.Data.DataTable dt9 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9C_9(mFromDate, mToDate);

                // dt9 must have a gst_rate column, or the filter throws. Only the rates 5, 12, 18,
                // 28 and 3 are summed, so rows at any other rate reach no cell on this sheet.
                object dtaxableValue5 = dt9.Compute("SUM(taxable_amt)", "gst_rate=5");
                object dtaxableValue12 = dt9.Compute("SUM(taxable_amt)", "gst_rate=12");
                object dtaxableValue18 = dt9.Compute("SUM(taxable_amt)", "gst_rate=18");
                object dtaxableValue28 = dt9.Compute("SUM(taxable_amt)", "gst_rate=28");
                object dtaxableValue03 = dt9.Compute("SUM(taxable_amt)", "gst_rate=3");

                object dsgst5 = dt9.Compute("SUM(sgst)", "gst_rate=5");
                object dsgst12 = dt9.Compute("SUM(sgst)", "gst_rate=12");
                object dsgst18 = dt9.Compute("SUM(sgst)", "gst_rate=18");
                object dsgst28 = dt9.Compute("SUM(sgst)", "gst_rate=28");
                object dsgst03 = dt9.Compute("SUM(sgst)", "gst_rate=3");

                // Unlike 4I and 4J, dt9's CGST is summed from its own cgst column.
                object dcgst5 = dt9.Compute("SUM(cgst)", "gst_rate=5");
                object dcgst12 = dt9.Compute("SUM(cgst)", "gst_rate=12");
                object dcgst18 = dt9.Compute("SUM(cgst)", "gst_rate=18");
                object dcgst28 = dt9.Compute("SUM(cgst)", "gst_rate=28");
                object dcgst03 = dt9.Compute("SUM(cgst)", "gst_rate=3");

                object digst5 = dt9.Compute("SUM(igst)", "gst_rate=5");
                object digst12 = dt9.Compute("SUM(igst)", "gst_rate=12");
                object digst18 = dt9.Compute("SUM(igst)", "gst_rate=18");
                object digst28 = dt9.Compute("SUM(igst)", "gst_rate=28");
                object digst03 = dt9.Compute("SUM(igst)", "gst_rate=3");

                object dcess5 = dt9.Compute("SUM(cess)", "gst_rate=5");
                object dcess12 = dt9.Compute("SUM(cess)", "gst_rate=12");
                object dcess18 = dt9.Compute("SUM(cess)", "gst_rate=18");
                object dcess28 = dt9.Compute("SUM(cess)", "gst_rate=28");
                object dcess03 = dt9.Compute("SUM(cess)", "gst_rate=3");

                // dt3 (4I) and dt4 (4J) need a gst_rate column too, because they are now split by
                // rate.
                object cdtaxableValue5 = dt3.Compute("SUM(taxable_amt)", "gst_rate=5");
                object cdigst5 = dt3.Compute("SUM(igst)", "gst_rate=5");
                object cdsgst5 = dt3.Compute("SUM(sgst)", "gst_rate=5");
                object cdcgst5 = cdsgst5;
                object cdcess5 = dt3.Compute("SUM(cess)", "gst_rate=5");

                object cdtaxableValue12 = dt3.Compute("SUM(taxable_amt)", "gst_rate=12");
                object cdigst12 = dt3.Compute("SUM(igst)", "gst_rate=12");
                object cdsgst12 = dt3.Compute("SUM(sgst)", "gst_rate=12");
                object cdcgst12 = cdsgst12;
                object cdcess12 = dt3.Compute("SUM(cess)", "gst_rate=12");

                object cdtaxableValue18 = dt3.Compute("SUM(taxable_amt)", "gst_rate=18");
                object cdigst18 = dt3.Compute("SUM(igst)", "gst_rate=18");
                object cdsgst18 = dt3.Compute("SUM(sgst)", "gst_rate=18");
                object cdcgst18 = cdsgst18;
                object cdcess18 = dt3.Compute("SUM(cess)", "gst_rate=18");

                object cdtaxableValue28 = dt3.Compute("SUM(taxable_amt)", "gst_rate=28");
                object cdigst28 = dt3.Compute("SUM(igst)", "gst_rate=28");
                object cdsgst28 = dt3.Compute("SUM(sgst)", "gst_rate=28");
                object cdcgst28 = cdsgst28;
                object cdcess28 = dt3.Compute("SUM(cess)", "gst_rate=28");

                object cdtaxableValue03 = dt3.Compute("SUM(taxable_amt)", "gst_rate=3");
                object cdigst03 = dt3.Compute("SUM(igst)", "gst_rate=3");
                object cdsgst03 = dt3.Compute("SUM(sgst)", "gst_rate=3");
                object cdcgst03 = cdsgst03;
                object cdcess03 = dt3.Compute("SUM(cess)", "gst_rate=3");

                object cntaxableValue5 = dt4.Compute("SUM(taxable_amt)", "gst_rate=5");
                object cnigst5 = dt4.Compute("SUM(igst)", "gst_rate=5");
                object cnsgst5 = dt4.Compute("SUM(sgst)", "gst_rate=5");
                object cncgst5 = cnsgst5;
                object cncess5 = dt4.Compute("SUM(cess)", "gst_rate=5");

                object cntaxableValue12 = dt4.Compute("SUM(taxable_amt)", "gst_rate=12");
                object cnigst12 = dt4.Compute("SUM(igst)", "gst_rate=12");
                object cnsgst12 = dt4.Compute("SUM(sgst)", "gst_rate=12");
                object cncgst12 = cnsgst12;
                object cncess12 = dt4.Compute("SUM(cess)", "gst_rate=12");

                object cntaxableValue18 = dt4.Compute("SUM(taxable_amt)", "gst_rate=18");
                object cnigst18 = dt4.Compute("SUM(igst)", "gst_rate=18");
                object cnsgst18 = dt4.Compute("SUM(sgst)", "gst_rate=18");
                object cncgst18 = cnsgst18;
                object cncess18 = dt4.Compute("SUM(cess)", "gst_rate=18");

                object cntaxableValue28 = dt4.Compute("SUM(taxable_amt)", "gst_rate=28");
                object cnigst28 = dt4.Compute("SUM(igst)", "gst_rate=28");
                object cnsgst28 = dt4.Compute("SUM(sgst)", "gst_rate=28");
                object cncgst28 = cnsgst28;
                object cncess28 = dt4.Compute("SUM(cess)", "gst_rate=28");

                object cntaxableValue03 = dt4.Compute("SUM(taxable_amt)", "gst_rate=3");
                object cnigst03 = dt4.Compute("SUM(igst)", "gst_rate=3");
                object cnsgst03 = dt4.Compute("SUM(sgst)", "gst_rate=3");
                object cncgst03 = cnsgst03;
                object cncess03 = dt4.Compute("SUM(cess)", "gst_rate=3");

                range.Cells[7, 3] = (dtaxableValue5 == DBNull.Value ? 0 : Convert.ToDecimal(dtaxableValue5))
                    - (cdtaxableValue5 == DBNull.Value ? 0 : Convert.ToDecimal(cdtaxableValue5))
                    + (cntaxableValue5 == DBNull.Value ? 0 : Convert.ToDecimal(cntaxableValue5));
                range.Cells[7, 5] = (dcgst5 == DBNull.Value ? 0 : Convert.ToDecimal(dcgst5))
                    - (cdcgst5 == DBNull.Value ? 0 : Convert.ToDecimal(cdcgst5))
                    + (cncgst5 == DBNull.Value ? 0 : Convert.ToDecimal(cncgst5));
                range.Cells[7, 6] = (dsgst5 == DBNull.Value ? 0 : Convert.ToDecimal(dsgst5))
                    - (cdsgst5 == DBNull.Value ? 0 : Convert.ToDecimal(cdsgst5))
                    + (cnsgst5 == DBNull.Value ? 0 : Convert.ToDecimal(cnsgst5));
                range.Cells[7, 7] = (digst5 == DBNull.Value ? 0 : Convert.ToDecimal(digst5))
                    - (cdigst5 == DBNull.Value ? 0 : Convert.ToDecimal(cdigst5))
                    + (cnigst5 == DBNull.Value ? 0 : Convert.ToDecimal(cnigst5));
                range.Cells[7, 9] = (dcess5 == DBNull.Value ? 0 : Convert.ToDecimal(dcess5))
                    - (cdcess5 == DBNull.Value ? 0 : Convert.ToDecimal(cdcess5))
                    + (cncess5 == DBNull.Value ? 0 : Convert.ToDecimal(cncess5));

                range.Cells[9, 3] = (dtaxableValue12 == DBNull.Value ? 0 : Convert.ToDecimal(dtaxableValue12))
                    - (cdtaxableValue12 == DBNull.Value ? 0 : Convert.ToDecimal(cdtaxableValue12))
                    + (cntaxableValue12 == DBNull.Value ? 0 : Convert.ToDecimal(cntaxableValue12));
                range.Cells[9, 5] = (dcgst12 == DBNull.Value ? 0 : Convert.ToDecimal(dcgst12))
                    - (cdcgst12 == DBNull.Value ? 0 : Convert.ToDecimal(cdcgst12))
                    + (cncgst12 == DBNull.Value ? 0 : Convert.ToDecimal(cncgst12));
                range.Cells[9, 6] = (dsgst12 == DBNull.Value ? 0 : Convert.ToDecimal(dsgst12))
                    - (cdsgst12 == DBNull.Value ? 0 : Convert.ToDecimal(cdsgst12))
                    + (cnsgst12 == DBNull.Value ? 0 : Convert.ToDecimal(cnsgst12));
                range.Cells[9, 7] = (digst12 == DBNull.Value ? 0 : Convert.ToDecimal(digst12))
                    - (cdigst12 == DBNull.Value ? 0 : Convert.ToDecimal(cdigst12))
                    + (cnigst12 == DBNull.Value ? 0 : Convert.ToDecimal(cnigst12));
                range.Cells[9, 9] = (dcess12 == DBNull.Value ? 0 : Convert.ToDecimal(dcess12))
                    - (cdcess12 == DBNull.Value ? 0 : Convert.ToDecimal(cdcess12))
                    + (cncess12 == DBNull.Value ? 0 : Convert.ToDecimal(cncess12));

                range.Cells[11, 3] = (dtaxableValue18 == DBNull.Value ? 0 : Convert.ToDecimal(dtaxableValue18))
                    - (cdtaxableValue18 == DBNull.Value ? 0 : Convert.ToDecimal(cdtaxableValue18))
                    + (cntaxableValue18 == DBNull.Value ? 0 : Convert.ToDecimal(cntaxableValue18));
                range.Cells[11, 5] = (dcgst18 == DBNull.Value ? 0 : Convert.ToDecimal(dcgst18))
                    - (cdcgst18 == DBNull.Value ? 0 : Convert.ToDecimal(cdcgst18))
                    + (cncgst18 == DBNull.Value ? 0 : Convert.ToDecimal(cncgst18));
                range.Cells[11, 6] = (dsgst18 == DBNull.Value ? 0 : Convert.ToDecimal(dsgst18))
                    - (cdsgst18 == DBNull.Value ? 0 : Convert.ToDecimal(cdsgst18))
                    + (cnsgst18 == DBNull.Value ? 0 : Convert.ToDecimal(cnsgst18));
                range.Cells[11, 7] = (digst18 == DBNull.Value ? 0 : Convert.ToDecimal(digst18))
                    - (cdigst18 == DBNull.Value ? 0 : Convert.ToDecimal(cdigst18))
                    + (cnigst18 == DBNull.Value ? 0 : Convert.ToDecimal(cnigst18));
                range.Cells[11, 9] = (dcess18 == DBNull.Value ? 0 : Convert.ToDecimal(dcess18))
                    - (cdcess18 == DBNull.Value ? 0 : Convert.ToDecimal(cdcess18))
                    + (cncess18 == DBNull.Value ? 0 : Convert.ToDecimal(cncess18));

                range.Cells[13, 3] = (dtaxableValue28 == DBNull.Value ? 0 : Convert.ToDecimal(dtaxableValue28))
                    - (cdtaxableValue28 == DBNull.Value ? 0 : Convert.ToDecimal(cdtaxableValue28))
                    + (cntaxableValue28 == DBNull.Value ? 0 : Convert.ToDecimal(cntaxableValue28));
                range.Cells[13, 5] = (dcgst28 == DBNull.Value ? 0 : Convert.ToDecimal(dcgst28))
                    - (cdcgst28 == DBNull.Value ? 0 : Convert.ToDecimal(cdcgst28))
                    + (cncgst28 == DBNull.Value ? 0 : Convert.ToDecimal(cncgst28));
                range.Cells[13, 6] = (dsgst28 == DBNull.Value ? 0 : Convert.ToDecimal(dsgst28))
                    - (cdsgst28 == DBNull.Value ? 0 : Convert.ToDecimal(cdsgst28))
                    + (cnsgst28 == DBNull.Value ? 0 : Convert.ToDecimal(cnsgst28));
                range.Cells[13, 7] = (digst28 == DBNull.Value ? 0 : Convert.ToDecimal(digst28))
                    - (cdigst28 == DBNull.Value ? 0 : Convert.ToDecimal(cdigst28))
                    + (cnigst28 == DBNull.Value ? 0 : Convert.ToDecimal(cnigst28));
                range.Cells[13, 9] = (dcess28 == DBNull.Value ? 0 : Convert.ToDecimal(dcess28))
                    - (cdcess28 == DBNull.Value ? 0 : Convert.ToDecimal(cdcess28))
                    + (cncess28 == DBNull.Value ? 0 : Convert.ToDecimal(cncess28));

                range.Cells[15, 3] = (dtaxableValue03 == DBNull.Value ? 0 : Convert.ToDecimal(dtaxableValue03))
                    - (cdtaxableValue03 == DBNull.Value ? 0 : Convert.ToDecimal(cdtaxableValue03))
                    + (cntaxableValue03 == DBNull.Value ? 0 : Convert.ToDecimal(cntaxableValue03));
                range.Cells[15, 5] = (dcgst03 == DBNull.Value ? 0 : Convert.ToDecimal(dcgst03))
                    - (cdcgst03 == DBNull.Value ? 0 : Convert.ToDecimal(cdcgst03))
                    + (cncgst03 == DBNull.Value ? 0 : Convert.ToDecimal(cncgst03));
                range.Cells[15, 6] = (dsgst03 == DBNull.Value ? 0 : Convert.ToDecimal(dsgst03))
                    - (cdsgst03 == DBNull.Value ? 0 : Convert.ToDecimal(cdsgst03))
                    + (cnsgst03 == DBNull.Value ? 0 : Convert.ToDecimal(cnsgst03));
                range.Cells[15, 7] = (digst03 == DBNull.Value ? 0 : Convert.ToDecimal(digst03))
                    - (cdigst03 == DBNull.Value ? 0 : Convert.ToDecimal(cdigst03))
                    + (cnigst03 == DBNull.Value ? 0 : Convert.ToDecimal(cnigst03));
                range.Cells[15, 9] = (dcess03 == DBNull.Value ? 0 : Convert.ToDecimal(dcess03))
                    - (cdcess03 == DBNull.Value ? 0 : Convert.ToDecimal(cdcess03))
                    + (cncess03 == DBNull.Value ? 0 : Convert.ToDecimal(cncess03));


                // Row 23 holds the PT II (5) tax totals, not the sum of rows 7–15. Those totals
                // include all rates and 4A/4B, so the two can differ.
                range.Cells[23, 5] = aggcgst;
                range.Cells[23, 6] = aggsgst;
                range.Cells[23, 7] = aggigst;
                range.Cells[23, 9] = aggcess;

                workSheet = (_Worksheet)workBook.Sheets["PT IV (12)"];
                range = workSheet.Range["A1", "H11"];

                System.Data.DataTable dt12 = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9C_12(mFromDate, mToDate);

                // dt12 tax − supplier debit notes + supplier credit notes gives the figure written
                // twice below.
                object pigst = dt12.Compute("SUM(igst)", "");
                object psgst = dt12.Compute("SUM(sgst)", "");
                object pcgst = psgst;
                object pcess = dt12.Compute("SUM(cess)", "");

                // In note tables, tax1_amt counts as IGST when tax_code is 'C' and as SGST for any
                // other code, and CGST copies SGST. Rows with gst_rate 0 add no tax.
                object dnigst = dtStockistCrDr.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object dnsgst = dtStockistCrDr.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object dncgst = dnsgst;
                object dncess = dtStockistCrDr.Compute("SUM(cess)", "gst_rate<>0");

                object crigst = dtStockistCrNote.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object crsgst = dtStockistCrNote.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object crcgst = crsgst;
                object crcess = dtStockistCrNote.Compute("SUM(cess)", "gst_rate<>0");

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

                // H6 and H10 both receive the same combined tax total.
                range.Cells[6, 8] = cgst + sgst + igst + cess;
                range.Cells[10, 8] = cgst + sgst + igst + cess;

                workSheet = (_Worksheet)workBook.Sheets["PT IV (14)"];
                range = workSheet.Range["A1", "H24"];
                // Collects the combined tax of rows 6, 20 and 19 for H24.
                Decimal tIGST = 0;
                System.Data.DataTable dt3BT = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_T(mFromDate, mToDate);
                object t3BT = dt3BT.Compute("SUM(taxable_amt)", "");
                object i3BT = dt3BT.Compute("SUM(igst)", "");
                object s3BT = dt3BT.Compute("SUM(sgst)", "");
                object c3BT = s3BT;
                object ce3BT = dt3BT.Compute("SUM(cess)", "");

                // The taxable sums have no gst_rate filter, so zero-rated notes still move D6,
                // while the tax sums below skip them.
                object dit12 = dtStockistCrDr.Compute("SUM(taxable_amt)", "");
                object digst12b = dtStockistCrDr.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object dsgst12b = dtStockistCrDr.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object dcgst12b = dsgst12b;
                object dcess12b = dtStockistCrDr.Compute("SUM(cess)", "gst_rate<>0");

                object ngt12 = dtStockistCrNote.Compute("SUM(taxable_amt)", "");
                object ngigst12 = dtStockistCrNote.Compute("SUM(tax1_amt)", "tax_code='C' AND gst_rate<>0");
                object ngsgst12 = dtStockistCrNote.Compute("SUM(tax1_amt)", "tax_code<>'C' AND gst_rate<>0");
                object ngcgst12 = ngsgst12;
                object ngcess12 = dtStockistCrNote.Compute("SUM(cess)", "gst_rate<>0");

                // Row 6 = 6B_T − supplier debit notes + supplier credit notes. D gets taxable
                // value, and F and H get the same combined tax.
                range.Cells[6, 4] = (t3BT == DBNull.Value ? 0 : Convert.ToDecimal(t3BT))
                    - (dit12 == DBNull.Value ? 0 : Convert.ToDecimal(dit12))
                    + (ngt12 == DBNull.Value ? 0 : Convert.ToDecimal(ngt12));
                Decimal tCGST = (c3BT == DBNull.Value ? 0 : Convert.ToDecimal(c3BT))
                    - (dcgst12b == DBNull.Value ? 0 : Convert.ToDecimal(dcgst12b))
                    + (ngcgst12 == DBNull.Value ? 0 : Convert.ToDecimal(ngcgst12));
                Decimal tSGST = (s3BT == DBNull.Value ? 0 : Convert.ToDecimal(s3BT))
                    - (dsgst12b == DBNull.Value ? 0 : Convert.ToDecimal(dsgst12b))
                    + (ngsgst12 == DBNull.Value ? 0 : Convert.ToDecimal(ngsgst12));
                Decimal tigstUTGST = (i3BT == DBNull.Value ? 0 : Convert.ToDecimal(i3BT))
                    - (digst12b == DBNull.Value ? 0 : Convert.ToDecimal(digst12b))
                    + (ngigst12 == DBNull.Value ? 0 : Convert.ToDecimal(ngigst12));
                Decimal tCess = (ce3BT == DBNull.Value ? 0 : Convert.ToDecimal(ce3BT))
                    - (dcess12b == DBNull.Value ? 0 : Convert.ToDecimal(dcess12b))
                    + (ngcess12 == DBNull.Value ? 0 : Convert.ToDecimal(ngcess12));

                range.Cells[6, 6] = tCGST + tSGST + tigstUTGST + tCess;
                range.Cells[6, 8] = tCGST + tSGST + tigstUTGST + tCess;
                tIGST += tCGST + tSGST + tigstUTGST + tCess;

                System.Data.DataTable dt3CT = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_C(mFromDate, mToDate);
                object t3CT = dt3CT.Compute("SUM(taxable_amt)", "");
                object i3CT = dt3CT.Compute("SUM(igst)", "");
                object s3CT = dt3CT.Compute("SUM(sgst)", "");
                object c3CT = s3CT;
                object ce3CT = dt3CT.Compute("SUM(cess)", "");

                // Row 20 comes from 6B_C alone, with no note adjustment.
                range.Cells[20, 4] = (t3CT == DBNull.Value ? 0 : Convert.ToDecimal(t3CT));
                Decimal CCGST = (c3CT == DBNull.Value ? 0 : Convert.ToDecimal(c3CT));
                Decimal CSGST = (s3CT == DBNull.Value ? 0 : Convert.ToDecimal(s3CT));
                Decimal CIGST = (i3CT == DBNull.Value ? 0 : Convert.ToDecimal(i3CT));
                Decimal CCess = (ce3CT == DBNull.Value ? 0 : Convert.ToDecimal(ce3CT));

                range.Cells[20, 6] = CCGST + CSGST + CIGST + CCess;
                range.Cells[20, 8] = CCGST + CSGST + CIGST + CCess;
                tIGST += CCGST + CSGST + CIGST + CCess;
                System.Data.DataTable dt3ET = new DataSetStockistTableAdapters.GSTR9TableAdapter().GetData_GSTR9_6B_E(mFromDate, mToDate);
                object t3ET = dt3ET.Compute("SUM(taxable_amt)", "");
                object i3ET = dt3ET.Compute("SUM(igst)", "");
                object s3ET = dt3ET.Compute("SUM(sgst)", "");
                object c3ET = s3ET;
                object ce3ET = dt3ET.Compute("SUM(cess)", "");

                // Row 19 comes from 6B_E alone. It is written after row 20, but the order has no
                // effect because each row uses only its own query.
                range.Cells[19, 4] = (t3ET == DBNull.Value ? 0 : Convert.ToDecimal(t3ET));
                Decimal ECGST = (c3ET == DBNull.Value ? 0 : Convert.ToDecimal(c3ET));
                Decimal ESGST = (s3ET == DBNull.Value ? 0 : Convert.ToDecimal(s3ET));
                Decimal EIGST = (i3ET == DBNull.Value ? 0 : Convert.ToDecimal(i3ET));
                Decimal ECess = (ce3ET == DBNull.Value ? 0 : Convert.ToDecimal(ce3ET));

                range.Cells[19, 6] = ECGST + ESGST + EIGST + ECess;
                range.Cells[19, 8] = ECGST + ESGST + EIGST + ECess;
                tIGST += ECGST + ESGST + EIGST + ECess;

                // Example: row 6 tax 900, row 20 tax 40 and row 19 tax 60 give H24 = 1000.
                range.Cells[24, 8] = tIGST;

                // Excel is made visible before the dialog closes, so the user is handed the filled
                // workbook. The instance is not quit.
                objExcel.Visible = true;
                try
                {
                    // Close must run on the UI thread, so it is queued with BeginInvoke. The empty
                    // catch swallows the error BeginInvoke raises when the form's handle is
                    // already gone.
                    this.BeginInvoke(new System.Action(() =>
                    {
                        // excelLoaded is set before Close because Close() reports
                        // CloseReason.UserClosing, which the closing check would otherwise cancel.
                        excelLoaded = true;
                        Close();
                    }));
                }
                catch { }
                workSheet = null;
                workBook = null;
                objExcel = null;
                excelLoaded = true;
            }
            catch (Exception ex)
            {
                // These checks search the whole text of ex.ToString(), so a code found in an inner
                // exception or stack trace also matches. 0x80040154 is the COM "class not
                // registered" code raised when the Excel COM class is missing.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (Convert.ToString(ex).Contains("0x800A03EC") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Install SERVICE PACK 2 of MS OFFICE.\n\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (Convert.ToString(ex).Contains("0x80004005") && Convert.ToString(ex).Contains("Column"))
                    MessageBox.Show("Please run SOFTWARE UPDATE in UTILITY menu before generating report.\n\n" +
                        ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.ToString());
                // If Excel was started, it is shown with whatever was filled so far.
                if (objExcel != null) objExcel.Visible = true;
                workSheet = null;
                workBook = null;
                objExcel = null;
                // The dialog closes after any error too. Unlike the success path, this BeginInvoke
                // is not wrapped in a try/catch.
                this.BeginInvoke(new System.Action(() =>
                {
                    excelLoaded = true;
                    Close();
                }));
            }
        }

        /// <summary>
        /// A user close is refused until the export has finished or three minutes have passed since
        /// the form was shown. Example: shown at 10:00, a close at 10:02 is cancelled and one at
        /// 10:04 goes through. Closes for other reasons are never blocked.
        /// </summary>
        private void GSTR9ExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (excelLoaded || DateTime.Now - startDateTime > TimeSpan.FromMinutes(3))
                    return;
                else
                    e.Cancel = true;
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
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GSTR9ExcelExportUI_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
