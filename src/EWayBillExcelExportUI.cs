/*
 * Runs an E-Way Bill export behind a small wait dialog. The constructor records the target path,
 * the header fields and the file type, and the Shown handler starts a background task that writes
 * either an Excel workbook or a JSON file. Both paths call GetEWayBillsDataTable, which builds one
 * Visual FoxPro OLE DB query per supply type over the selected invoices and returns one row per
 * invoice item. The Excel path fills an existing workbook's "eWayBill" sheet through Excel
 * interop. The JSON path groups the rows by invoice, checks invoice numbers, GSTINs and pincodes,
 * and serializes a bill list. Each finishing path marshals back to the UI thread to set
 * excelLoaded and close the form, and FormClosing blocks a user close until that flag is set or
 * three minutes have passed.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalsaVan
{
    public partial class EWayBillExcelExportUI : Form
    {
        /// <summary>
        /// Path of the file to fill or write; for Excel it must name a workbook that already
        /// exists, since it is opened rather than created.
        /// </summary>
        private string savePath;
        /// <summary>
        /// Transport details, supply type and the SelectedInvoices table; the query builder reads
        /// it through this field rather than through its parameter.
        /// </summary>
        private EWayBillHeaderFields _eWayBillHeaderFields;
        /// <summary>
        /// Set when the form is shown; FormClosing compares it with the current time to allow a
        /// forced close after three minutes.
        /// </summary>
        private DateTime startDateTime;
        /// <summary>
        /// Becomes true just before each programmatic Close; without it FormClosing would cancel
        /// that close.
        /// </summary>
        private bool excelLoaded = false;
        /// <summary>
        /// Upper-cased type chosen in the constructor; only "JSON" selects the JSON path, and any
        /// other value runs the Excel export.
        /// </summary>
        private string _ewayBillFileType = "EXCEL";

        /// <summary>
        /// fileType must not be null, because ToUpper is called on it. Comparison is
        /// case-insensitive in effect: "json" and "Json" both select the JSON export.
        /// </summary>
        public EWayBillExcelExportUI(string fileType, string saveFilePath, EWayBillHeaderFields eWayBillHeaderFields)
        {
            // Creates the labels, so it has to run before label1.Text is changed below.
            InitializeComponent();
            // Dates are read day first, as the transport date (dd-MM-yyyy) is entered; the
            // export task takes this culture with it.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-IN");

            savePath = saveFilePath;
            _eWayBillHeaderFields = eWayBillHeaderFields;
            _ewayBillFileType = fileType.ToUpper();
            if(_ewayBillFileType == "JSON")
                label1.Text = "Preparing E-Way Bill JSON";
        }

        /// <summary>
        /// Starts the export on a thread-pool task so the marquee bar keeps animating. This try
        /// only catches failures to start the task; errors inside the export are handled by the
        /// export methods themselves.
        /// </summary>
        private void EWayBillExcelExportUI_Shown(object sender, EventArgs e)
        {
            try
            {
                // Taken before the task starts, so the three-minute close window counts from the
                // moment the dialog appears.
                startDateTime = System.DateTime.Now;
                if (_ewayBillFileType == "JSON")
                    Task.Factory.StartNew(() => ExportEWayBillJSON(savePath, _eWayBillHeaderFields));
                else
                    Task.Factory.StartNew(() => ExportEWayBillExcel(savePath, _eWayBillHeaderFields));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Opens the workbook at saveFilePath in a visible Excel instance, writes each data row
        /// into the "eWayBill" sheet, and saves the file in place. Quit is never called, so Excel
        /// stays open with the filled workbook for the user. On any failure it shows a message and
        /// still closes the dialog.
        /// </summary>
        public void ExportEWayBillExcel(string saveFilePath, EWayBillHeaderFields eWayBillHeaderFields)
        {
            // Declared outside the try so that the catch block can drop its references.
            Microsoft.Office.Interop.Excel.Application excel;
            Microsoft.Office.Interop.Excel.Workbook workbook;
            Microsoft.Office.Interop.Excel.Worksheet worksheet;
            Microsoft.Office.Interop.Excel.Range oRng = null;
            try
            {
                // Missing.Value fills the optional COM parameters of Workbooks.Open.
                object misValue = System.Reflection.Missing.Value;
                excel = new Microsoft.Office.Interop.Excel.Application();
                excel.Visible = true;

                // Open's third argument (ReadOnly) is false so the file can be saved; the seventh
                // (IgnoreReadOnlyRecommended) is true and the thirteenth (AddToMru) is false.
                workbook = excel.Workbooks.Open(saveFilePath, misValue, false,
                        misValue, misValue, misValue,
                        true, misValue, misValue, misValue,
                        misValue, misValue, false, misValue, misValue);

                // Manual calculation keeps Excel from recalculating after every single cell write;
                // it is automatic again before the save.
                excel.Calculation = XlCalculation.xlCalculationManual;

                // Rows[0] needs at least one selected invoice, or it throws into the catch below.
                // If the query fails, the helper shows its own message and returns null, and the
                // next use of dt throws into the same catch.
                DataTable dt = GetEWayBillsDataTable(Convert.ToString(eWayBillHeaderFields.SelectedInvoices.Rows[0]["id"]));

                // The workbook must contain a sheet named "eWayBill"; if it does not, the failure
                // surfaces as an exception in the catch.
                worksheet = (Worksheet)workbook.Sheets["eWayBill"];
                // Cells are addressed relative to A4, so data row i, column j lands at sheet row
                // 4+i, column j+1. For example, i=0, j=2 goes to C4. The DataTable's column order
                // must therefore match the template's column order.
                oRng = worksheet.get_Range("A4", "A" + (dt.Rows.Count + 6).ToString());

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // Empty or blank values are skipped, so the template's existing content
                        // stays in those cells.
                        if (string.IsNullOrWhiteSpace(Convert.ToString(dt.Rows[i][j])))
                            continue;

                        // Column names are compared in upper case, which makes the match
                        // case-insensitive.
                        if (dt.Columns[j].ColumnName.ToUpper() == "FromPartyAdd1".ToUpper()
                            || dt.Columns[j].ColumnName.ToUpper() == "FromPartyAdd2".ToUpper()
                            || dt.Columns[j].ColumnName.ToUpper() == "ToPartyAdd1".ToUpper()
                            || dt.Columns[j].ColumnName.ToUpper() == "ToPartyAdd2".ToUpper()
                            || dt.Columns[j].ColumnName.ToUpper() == "ProductName".ToUpper()
                            )
                        {
                            // The leading apostrophe makes Excel store the value as text.
                            // RemoveSymbols turns each run of non-alphanumeric characters into one
                            // space, so "A-1, Road" becomes "A 1 Road".
                            oRng.Cells[i + 1, j + 1] = "'" + RemoveSymbols(Convert.ToString(dt.Rows[i][j]).Trim(), false);
                        }
                        else if (dt.Columns[j].ColumnName.ToUpper() == "DOCDATE")
                        {
                            // In a custom format "/" stands for the culture's date separator,
                            // which may be "-" under en-IN; the Replace forces literal slashes
                            // whatever the culture supplies.
                            oRng.Cells[i + 1, j + 1] = Convert.ToDateTime(Convert.ToString(dt.Rows[i][j])).ToString("dd/MM/yyy").Replace("-", "/");
                        }
                        else if (dt.Columns[j].ColumnName.ToUpper() == "TRANSDATE")
                        {
                            // Every row takes the transport date from the header fields, not from
                            // the row. Parsing it uses the current culture, so a day-first string
                            // such as 07-03-yyyy is read as day 7.
                            oRng.Cells[i + 1, j + 1] = Convert.ToDateTime(Convert.ToString(eWayBillHeaderFields.TransDate)).ToString("dd/MM/yyyy").Replace("-", "/");
                        }
                        else if (dt.Columns[j].ColumnName.ToUpper() == "FROMPARTYSTATE"
                            || dt.Columns[j].ColumnName.ToUpper() == "DISPATCHSTATE"
                            || dt.Columns[j].ColumnName.ToUpper() == "TOPARTYSTATE"
                            || dt.Columns[j].ColumnName.ToUpper() == "SHIPTOSTATE")
                        {
                            // State names are trimmed of surrounding spaces, which the raw
                            // database value may carry.
                            oRng.Cells[i + 1, j + 1] = Convert.ToString(dt.Rows[i][j]).Trim();
                        }
                        else
                        {
                            // Other values are assigned as they are, so numeric columns stay
                            // numbers in Excel.
                            oRng.Cells[i + 1, j + 1] = dt.Rows[i][j];
                        }
                    }
                }

                // Restored before saving so the workbook's formulas are current in the saved file.
                excel.Calculation = XlCalculation.xlCalculationAutomatic;
                excel.Visible = true;
                try
                {
                    // A failed save only shows a message; the dialog still closes below.
                    excel.ActiveWorkbook.Save();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Can not save file" + System.Environment.NewLine + ex.Message);
                }
                try
                {
                    // Close must run on the UI thread, hence BeginInvoke. A Close call reaches
                    // FormClosing as a user close, so the flag is set first to keep it from being
                    // cancelled.
                    this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                }
                catch
                {

                }
                // Drops the local references to the COM objects; the Excel instance itself is left
                // running.
                worksheet = null;
                workbook = null;
                excel = null;
                excelLoaded = true;
            }
            catch (Exception ex)
            {
                // An exception whose text holds both this code and COMException is reported as
                // Excel not being installed; anything else shows the full exception text.
                if (Convert.ToString(ex).Contains("0x80040154") && Convert.ToString(ex).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show(ex.ToString());
                worksheet = null;
                workbook = null;
                excel = null;
                // Closes the dialog after any failure, with the flag set first so FormClosing lets
                // it through.
                this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
            }
        }

        /// <summary>
        /// Returns one row per item of every selected invoice, with fixed column aliases shared by
        /// all four supply types, so both exporters can read columns by name. Firm details and
        /// transport fields are spliced into each query as literals. On any error it shows the
        /// exception and returns null.
        /// </summary>
        private DataTable GetEWayBillsDataTable(string invNo)
        {
            try
            {
                string query = "";
                // Collects one equality test per selected id, joined by OR, and appended to the
                // WHERE clause.
                string extraWhereClause = " AND (";
                string invIdCol = "";
                // Picks the key column for the supply type; credit notes and debit notes both use
                // fatr1501.acc_no.
                if (_eWayBillHeaderFields.SupplyType.ToUpper() == "SALE")
                    invIdCol = "fatr0101.inv_no";
                else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "PURCHASE")
                    invIdCol = "fatr0401.rec_no";
                else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "SALES RETURN (CREDIT NOTE)")
                    invIdCol = "fatr1501.acc_no";
                else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "PURCHASE RETURN (DEBIT NOTE)")
                    invIdCol = "fatr1501.acc_no";

                foreach (DataRow row in _eWayBillHeaderFields.SelectedInvoices.Rows)
                {
                    // For ids A1 and A2 under SALE this builds " AND ( fatr0101.inv_no='A1' OR
                    // fatr0101.inv_no='A2' OR ".
                    extraWhereClause = extraWhereClause + " " + invIdCol + "='" + EscapeVfpText(Convert.ToString(row["id"]).Trim()) + "' OR ";
                }

                // With no selected rows the clause is dropped entirely. Otherwise the last three
                // characters, "OR ", are cut and ")" is appended, giving " AND ( ...='A1' OR
                // ...='A2' )".
                if (extraWhereClause == " AND (")
                    extraWhereClause = "";
                else
                    extraWhereClause = extraWhereClause.Substring(0, extraWhereClause.Length - 3) + ")";

                // The VFP OLE DB provider treats the firm's data folder as the database, with each
                // table file addressed by name.
                string constr = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(constr))
                {
                    // For sales the firm is the sender and the customer the receiver. DocType is
                    // Bill of Supply when the invoice number starts with 'R'. TaxRate is a
                    // '+'-joined string split later by the JSON path: with tax_cd 'C' it is
                    // "0+0+<hc_per+hc_per2>+<cess>+0"; otherwise "<hc_per>+<hc_per2>+0+<cess>+0".
                    // For example, 9 and 9 with no cess gives "9.00+9.00+0+0.00+0". Tax code 'C'
                    // also moves both tax amounts into igst and zeroes cgst and sgst.
                    if (_eWayBillHeaderFields.SupplyType.ToUpper() == "SALE")
                        query = "SELECT 'Outward' AS SupplyType, 'Supply' AS SubType, " +
                            "IIF(LEFT(fatr0101.inv_no, 1)='R', 'Bill of Supply ', 'Tax Invoice    ') AS DocType, " +
                            "fatr0101.inv_no AS DocNo, fatr0101.inv_dt AS DocDate," +
                            " '" + EscapeVfpText(Firm.FirmName) + "' AS FromPartyName, '" + (string.IsNullOrWhiteSpace(Firm.FirmGSTIN) ? "URP" : EscapeVfpText(Firm.FirmGSTIN)) + "' AS FromPartyGSTIN, '" + EscapeVfpText(Firm.FirmAddress1) + "' AS FromPartyAdd1, '" + EscapeVfpText(Firm.FirmAddress2) + "' AS FromPartyAdd2, '" +
                            EscapeVfpText(Firm.FirmCity) + "' AS FromPartyCity, '" + EscapeVfpText(Firm.FirmPincode) + "' AS FromPartyPin, '" + EscapeVfpText(Firm.FirmStateName) + "' AS FromPartyState, '" + EscapeVfpText(Firm.FirmStateName) + "' AS DispatchState, " +
                            "fams0401.cus_nm AS ToPartyName, fams0401.cus_gstin AS ToPartyGSTIN, fams0401.cus_add1 AS ToPartyAdd1, " +
                            "fams0401.cus_add2 AS ToPartyAdd2, fams0401.cus_city AS ToPartyCity, fams0401.cus_pin AS ToPartyPin, fams2101.state_nm AS ToPartyState, " +
                            "fams2101.state_nm AS ShipToState, fams0301.item_nm AS ProductName, '' AS Desciption, fams0301.hsn_cd AS HSN, 'NUMBERS' AS Unit," +
                            " fatr0102.qty_p AS Qty, fatr0102.sale_amt AS taxable_amt, IIF(fatr0101.tax_cd='C', ('0+0+' + TRIM(STR(fatr0102.hc_per + fatr0102.hc_per2, 6, 2)) + '+' + TRIM(STR(fatr0102.cess_per, 6, 2))), " +
                            "(TRIM(STR(fatr0102.hc_per, 6, 2)) + '+' + TRIM(STR(fatr0102.hc_per2, 6, 2)) + '+0+' + TRIM(STR(fatr0102.cess_per, 6, 2)))) + '+0' AS TaxRate, " +
                            "IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00) AS cgst, IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00) AS sgst, " +
                            "IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc + fatr0102.tot_hc2, 0.00) AS igst, fatr0102.tot_cess AS cessAmt, 0 AS TotNonAdvolVal, " +
                            "0 AS otherAmt, fatr0101.net_amt1 AS InvoiceValue," +
                            " '" + EscapeVfpText(_eWayBillHeaderFields.TransMode) + "' AS TransMode, '" + EscapeVfpText(_eWayBillHeaderFields.Distance) + "' AS Distance, " +
                            "'" + EscapeVfpText(_eWayBillHeaderFields.TransName) + "' AS TransName, '" + EscapeVfpText(_eWayBillHeaderFields.TransId) + "' AS TransId, " +
                            "'" + EscapeVfpText(_eWayBillHeaderFields.TransDocNo) + "' AS TarnsDocNo, '" + EscapeVfpText(_eWayBillHeaderFields.TransDate) + "' AS TransDate, " +
                            "'" + EscapeVfpText(_eWayBillHeaderFields.VehicleNo) + "' AS VehicleNo, 'Regular' AS VehicleType " +
                            "FROM fatr0101, fatr0102, fams0401, fams2101, fams0301 " +
                            "WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd AND fams0401.state_cd = fams2101.state_cd " +
                            "AND fatr0102.item_cd = fams0301.item_cd " + extraWhereClause + " ORDER BY fatr0101.inv_dt, fatr0101.inv_no";
                    else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "PURCHASE")
                        query = "SELECT 'Inward' AS SupplyType, 'Supply' AS SubType, IIF(LEFT(fatr0401.rec_no, 1)='R', 'Bill of Supply ', 'Tax Invoice    ') AS DocType, " +
                            "fatr0401.bill_no AS DocNo, fatr0401.bill_dt AS DocDate," +
                            " fams0601.sup_nm AS FromPartyName, fams0601.sup_gstin AS FromPartyGSTIN, fams0601.sup_add1 AS FromPartyAdd1, fams0601.sup_add2 AS FromPartyAdd2, " +
                            "fams0601.sup_city AS FromPartyCity, fams0601.sup_pin AS FromPartyPin, fams2101.state_nm AS FromPartyState, fams2101.state_nm AS DispatchState, " +
                            "'" + EscapeVfpText(Firm.FirmName) + "' AS ToPartyName, '" + (string.IsNullOrWhiteSpace(Firm.FirmGSTIN) ? "URP" : EscapeVfpText(Firm.FirmGSTIN)) + "' AS ToPartyGSTIN, '" + EscapeVfpText(Firm.FirmAddress1) + "' AS ToPartyAdd1, '" + EscapeVfpText(Firm.FirmAddress2) + "' AS ToPartyAdd2, '" + EscapeVfpText(Firm.FirmCity) + "' AS ToPartyCity, " +
                            "'" + EscapeVfpText(Firm.FirmPincode) + "' AS ToPartyPin, '" + EscapeVfpText(Firm.FirmStateName) + "' AS ToPartyState, '" + EscapeVfpText(Firm.FirmStateName) + "' AS ShipToState, " +
                            "fams0301.item_nm AS ProductName, '' AS Desciption, fams0301.hsn_cd AS HSN, 'NUMBERS' AS Unit, fatr0402.qty_p AS Qty, fatr0402.purc_amt AS taxable_amt, " +
                            "IIF(fatr0401.tax_cd='C', '0+0+' + STR(fatr0402.phc_per + fatr0402.phc_per2, 6, 2) + '+' + STR(fatr0402.cess_per, 6, 2), TRIM(STR(fatr0402.phc_per, 6, 2)) + '+' + TRIM(STR(fatr0402.phc_per2, 6, 2)) + '+0+' + TRIM(STR(fatr0402.cess_per, 6, 2))) + '+0' AS TaxRate, " +
                            "IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00) AS cgst, IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00) AS sgst, " +
                            "IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc + fatr0402.tot_hc2, 0.00) AS igst, fatr0402.tot_cess AS cessAmt, 0 AS TotNonAdvolVal, 0 AS otherAmt, fatr0401.net_amt1 AS InvoiceValue," +
                            " '" + EscapeVfpText(_eWayBillHeaderFields.TransMode) + "' AS TransMode, '" + EscapeVfpText(_eWayBillHeaderFields.Distance) + "' AS Distance, '" + EscapeVfpText(_eWayBillHeaderFields.TransName) + "' AS TransName, '" + EscapeVfpText(_eWayBillHeaderFields.TransId) + "' AS TransId, " +
                            "'" + EscapeVfpText(_eWayBillHeaderFields.TransDocNo) + "' AS TarnsDocNo, '" + EscapeVfpText(_eWayBillHeaderFields.TransDate) + "' AS TransDate, '" + EscapeVfpText(_eWayBillHeaderFields.VehicleNo) + "' AS VehicleNo, 'Regular' AS VehicleType " +
                            "FROM fatr0401, fatr0402, fams0601, fams2101, fams0301 WHERE fatr0401.trn_id = '07' AND fatr0401.rec_no = fatr0402.rec_no AND fatr0401.sup_cd = fams0601.sup_cd AND " +
                            "fams0601.state_cd = fams2101.state_cd AND fatr0402.item_cd = fams0301.item_cd " + extraWhereClause + " ORDER BY fatr0401.bill_dt";
                    else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "SALES RETURN (CREDIT NOTE)")
                        query = "SELECT 'Inward' AS SupplyType, 'Supply' AS SubType, 'Credit Note' AS DocType, " +
                            "fatr1501.acc_no AS DocNo, fatr1501.acc_dt AS DocDate," +
                            " fams0401.cus_nm AS FromPartyName, fams0401.cus_gstin AS FromPartyGSTIN, fams0401.cus_add1 AS FromPartyAdd1, fams0401.cus_add2 AS FromPartyAdd2, " +
                            "fams0401.cus_city AS FromPartyCity, fams0401.cus_pin AS FromPartyPin, fams2101.state_nm AS FromPartyState, fams2101.state_nm AS DispatchState, '" + EscapeVfpText(Firm.FirmName) + "' AS ToPartyName, " +
                            "'" + (string.IsNullOrWhiteSpace(Firm.FirmGSTIN) ? "URP" : EscapeVfpText(Firm.FirmGSTIN)) + "' AS ToPartyGSTIN, '" + EscapeVfpText(Firm.FirmAddress1) + "' AS ToPartyAdd1, " +
                            "'" + EscapeVfpText(Firm.FirmAddress2) + "' AS ToPartyAdd2, '" + EscapeVfpText(Firm.FirmCity) + "' AS ToPartyCity, '" + EscapeVfpText(Firm.FirmPincode) + "' AS ToPartyPin, '" + EscapeVfpText(Firm.FirmStateName) + "' AS ToPartyState, '" + EscapeVfpText(Firm.FirmStateName) + "' AS ShipToState, " +
                            "fams0301.item_nm AS ProductName, '' AS Desciption, fams0301.hsn_cd AS HSN, 'NUMBERS' AS Unit, fatr1502.qty_p AS Qty, (fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis) AS taxable_amt, " +
                            "IIF(fatr1501.tax_cd='C', '0+0+' + STR(fatr1502.tax_per + fatr1502.tax_per2, 6, 2) + '+' + TRIM(STR(fatr1502.cess_per, 6, 2)), TRIM(STR(fatr1502.tax_per, 6, 2)) + '+' + TRIM(STR(fatr1502.tax_per2, 6, 2)) + '+0+' + TRIM(STR(fatr1502.cess_per, 6, 2))) + '+0' AS TaxRate, " +
                            "IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 0.00) AS cgst, IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 0.00) AS sgst, " +
                            "IIF(fatr1501.tax_cd = 'C', fatr1502.tot_tax+fatr1502.tot_tax2, 0.00) AS igst, fatr1502.tot_cess AS cessAmt, 0 AS TotNonAdvolVal, 0 AS otherAmt, fatr1501.net_amt1 AS InvoiceValue," +
                            " '" + EscapeVfpText(_eWayBillHeaderFields.TransMode) + "' AS TransMode, '" + EscapeVfpText(_eWayBillHeaderFields.Distance) + "' AS Distance, '" + EscapeVfpText(_eWayBillHeaderFields.TransName) + "' AS TransName, '" + EscapeVfpText(_eWayBillHeaderFields.TransId) + "' AS TransId, " +
                            "'" + EscapeVfpText(_eWayBillHeaderFields.TransDocNo) + "' AS TarnsDocNo, '" + EscapeVfpText(_eWayBillHeaderFields.TransDate) + "' AS TransDate, '" + EscapeVfpText(_eWayBillHeaderFields.VehicleNo) + "' AS VehicleNo, 'Regular' AS VehicleType " +
                            " FROM fatr1501, fatr1502, fams0401, fams2101, fams0301 WHERE fatr1501.acc_no = fatr1502.acc_no AND fatr1501.acc_cd = fams0401.cus_cd AND fams0401.state_cd = fams2101.state_cd AND fatr1502.item_cd = fams0301.item_cd " + extraWhereClause + " ORDER BY fatr1501.acc_dt, fatr1501.acc_no";
                    else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "PURCHASE RETURN (DEBIT NOTE)")
                        query = "SELECT 'Outward' AS SupplyType, 'Supply' AS SubType, 'Others' AS DocType, fatr1501.acc_no AS DocNo, fatr1501.acc_dt AS DocDate, '" + EscapeVfpText(Firm.FirmName) + "' AS FromPartyName, " +
                            "'" + (string.IsNullOrWhiteSpace(Firm.FirmGSTIN) ? "URP" : EscapeVfpText(Firm.FirmGSTIN)) + "' AS FromPartyGSTIN, '" + EscapeVfpText(Firm.FirmAddress1) + "' AS FromPartyAdd1, " +
                            "'" + EscapeVfpText(Firm.FirmAddress2) + "' AS FromPartyAdd2, '" + EscapeVfpText(Firm.FirmCity) + "' AS FromPartyCity, '" + EscapeVfpText(Firm.FirmPincode) + "' AS FromPartyPin, '" + EscapeVfpText(Firm.FirmStateName) + "' AS FromPartyState, " +
                            "'" + EscapeVfpText(Firm.FirmStateName) + "' AS DispatchState, fams0601.sup_nm AS ToPartyName, fams0601.sup_gstin AS ToPartyGSTIN, fams0601.sup_add1 AS ToPartyAdd1, " +
                            "fams0601.sup_add2 AS ToPartyAdd2, fams0601.sup_city AS ToPartyCity, fams0601.sup_pin AS ToPartyPin, fams2101.state_nm AS ToPartyState, " +
                            "fams2101.state_nm AS ShipToState, fams0301.item_nm AS ProductName, '' AS Desciption, fams0301.hsn_cd AS HSN, 'NUMBERS' AS Unit, fatr1502.qty_p AS Qty, " +
                            "(fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis) AS taxable_amt, " +
                            "IIF(fatr1501.tax_cd='C', '0+0+' + STR(fatr1502.tax_per + fatr1502.tax_per2, 6, 2) + '+' + TRIM(STR(fatr1502.cess_per, 6, 2)), TRIM(STR(fatr1502.tax_per, 6, 2)) + '+' + TRIM(STR(fatr1502.tax_per2, 6, 2)) + '+0+'  + TRIM(STR(fatr1502.cess_per, 6, 2))) + '+0' AS TaxRate, " +
                            "IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 0.00) AS cgst, IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 0.00) AS sgst,  " +
                            "IIF(fatr1501.tax_cd = 'C', fatr1502.tot_tax+fatr1502.tot_tax2, 0.00) AS igst, fatr1502.tot_cess AS cessAmt, 0 AS TotNonAdvolVal, 0 AS otherAmt, fatr1501.net_amt1 AS InvoiceValue," +
                            " '" + EscapeVfpText(_eWayBillHeaderFields.TransMode) + "' AS TransMode, '" + EscapeVfpText(_eWayBillHeaderFields.Distance) + "' AS Distance, '" + EscapeVfpText(_eWayBillHeaderFields.TransName) + "' AS TransName, '" + EscapeVfpText(_eWayBillHeaderFields.TransId) + "' AS TransId, " +
                            "'" + EscapeVfpText(_eWayBillHeaderFields.TransDocNo) + "' AS TarnsDocNo, '" + EscapeVfpText(_eWayBillHeaderFields.TransDate) + "' AS TransDate, '" + EscapeVfpText(_eWayBillHeaderFields.VehicleNo) + "' AS VehicleNo, 'Regular' AS VehicleType " +
                            " FROM fatr1501, fatr1502, fams0601, fams2101, fams0301 WHERE fatr1501.acc_no = fatr1502.acc_no AND fatr1501.acc_cd = fams0601.sup_cd AND fams0601.state_cd = fams2101.state_cd " +
                            "AND fatr1502.item_cd = fams0301.item_cd " + extraWhereClause + " ORDER BY fatr1501.acc_dt, fatr1501.acc_no";

                    // Fill opens and closes the connection itself, so no explicit Open is needed.
                    OleDbCommand cmd = new OleDbCommand(query, con);
                    DataTable dt = new DataTable();
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                    {
                        adapter.Fill(dt);
                    }

                    foreach (DataRow row in dt.Rows)
                    {
                        // Firm GSTINs are already replaced in the SQL; party GSTINs from the
                        // tables can still be blank, so they are set to "URP" here, which the JSON
                        // path exempts from GSTIN validation.
                        if (string.IsNullOrWhiteSpace(Convert.ToString(row["FromPartyGSTIN"])))
                            row["FromPartyGSTIN"] = "URP";
                        if (string.IsNullOrWhiteSpace(Convert.ToString(row["ToPartyGSTIN"])))
                            row["ToPartyGSTIN"] = "URP";
                    }

                    return dt;
                }
            }
            catch (Exception ex)
            {
                // Restores the cursor through the UI thread, because this method runs on the
                // export task.
                this.BeginInvoke(new Action(() => { this.Cursor = Cursors.Default; }));
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Keeps text inside a single-quoted VFP literal: O'Neil placed between quotes becomes 'O'
        /// + CHR(39) + 'Neil'. A null value turns into an empty string.
        /// </summary>
        string EscapeVfpText(object value)
        {
            // a single quote cannot appear inside a VFP literal, so it is spliced in with CHR(39)
            return Convert.ToString(value).Replace("'", "' + CHR(39) + '");
        }

        /// <summary>
        /// Only user closes are checked; closes for other reasons, such as a Windows shutdown,
        /// always proceed.
        /// </summary>
        private void EWayBillExcelExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Example: shown at 10:00:00, the X clicked at 10:02:00 is cancelled, while a
                // click at 10:03:01 closes the dialog even if the export has not finished.
                if (excelLoaded || DateTime.Now - startDateTime > new TimeSpan(0, 3, 0))
                {
                    return;
                }
                else
                    e.Cancel = true;
            }
            else
            {

            }
        }

        /// <summary>
        /// Builds one bill per distinct invoice and one item per data row, validates each invoice
        /// number, GSTIN and pincode, then serializes the whole set to saveFilePath. Any failed
        /// check shows a message, closes the dialog and returns before the file is written, so a
        /// partial file is never produced.
        /// </summary>
        public void ExportEWayBillJSON(string saveFilePath, EWayBillHeaderFields eWayBillHeaderFields)
        {
            try
            {
                // Same preconditions as the Excel path: at least one selected invoice, and a null
                // result here throws into the catch.
                var dt = GetEWayBillsDataTable(Convert.ToString(eWayBillHeaderFields.SelectedInvoices.Rows[0]["id"]));

                //get unique invoices
                var uniqueInvoices = new DataView(dt).ToTable(true, "FromPartyGSTIN", "ToPartyGSTIN", "DocNo", "DocDate");

                // State names are loaded once so that party state names can be turned into numeric
                // state codes further down.
                DataSetStockist.StateNamesDataTable dataTable = new DataSetStockist.StateNamesDataTable();
                JalsaVan.DataSetStockistTableAdapters.StateNamesTableAdapter stateNameAdapter = new JalsaVan.DataSetStockistTableAdapters.StateNamesTableAdapter();
                stateNameAdapter.Fill(dataTable);

                var eWayBill = new DataObjectsEWB.EWB();
                var billLists = new List<DataObjectsEWB.billLists>();

                // Each distinct combination of sender GSTIN, receiver GSTIN, document number and
                // document date is one bill.
                foreach (DataRow row in uniqueInvoices.Rows)
                {
                    var billList = new DataObjectsEWB.billLists();
                    billList.itemList = new List<DataObjectsEWB.itemList>();

                    // Selects the item rows of this invoice by matching the same four columns as
                    // strings.
                    var filteredRows = dt.Select("FromPartyGSTIN='" + Convert.ToString(row["FromPartyGSTIN"]) + "' AND ToPartyGSTIN='"
                        + Convert.ToString(row["ToPartyGSTIN"]) + "' AND DocNo='" + Convert.ToString(row["DocNo"]) + "' AND DocDate='" + Convert.ToString(row["DocDate"]) + "'");

                    // Item numbers restart at 1 for every bill.
                    int itemNo = 1;
                    foreach (DataRow filteredRow in filteredRows.CopyToDataTable().Rows)
                    {
                        // Bill-level fields are assigned again on every item row; because all rows
                        // of a bill share the same key, each pass writes the same values.
                        billList.userGstin = Firm.FirmGSTIN;
                        if (_eWayBillHeaderFields.SupplyType.ToUpper() == "SALE")
                        {
                            // Supply type codes: sales and debit notes are outward ("O"),
                            // purchases and credit notes are inward ("I").
                            billList.supplyType = "O";
                            if (Convert.ToString(filteredRow["DocType"]).ToUpper().Contains("BILL OF SUPPLY"))
                                billList.docType = "BIL";
                            else
                                billList.docType = "INV";
                        }
                        else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "PURCHASE")
                        {
                            billList.supplyType = "I";
                            if (Convert.ToString(filteredRow["DocType"]).ToUpper().Contains("BILL OF SUPPLY"))
                                billList.docType = "BIL";
                            else
                                billList.docType = "INV";
                        }
                        else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "SALES RETURN (CREDIT NOTE)")
                        {
                            billList.supplyType = "I";
                            billList.docType = "CNT";
                        }
                        else if (_eWayBillHeaderFields.SupplyType.ToUpper() == "PURCHASE RETURN (DEBIT NOTE)")
                        {
                            billList.supplyType = "O";
                            billList.docType = "OTH";
                        }
                        // Both the sub-supply type and the transaction type are always set to 1.
                        billList.subSupplyType = 1;
                        billList.docNo = Convert.ToString(filteredRow["DocNo"]).Trim();

                        // Checked before anything else about the party, so a bad invoice number is
                        // the first error shown.
                        if (!IsInvoiceNoValid(billList.docNo))
                        {
                            MessageBox.Show("INVALID INVOICE NO: [" + billList.docNo + "]\n\nAllowed characters: [alphabet], [numeric] and symbols: [/] [-]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }

                        // Formatted day first, with the dashes then turned into slashes, giving
                        // dd/MM/yyyy.
                        billList.docDate = Convert.ToDateTime(filteredRow["DocDate"]).ToString("dd-MM-yyyy").Replace('-', '/');
                        billList.transType = 1;

                        billList.fromGstin = Convert.ToString(filteredRow["FromPartyGSTIN"]).Trim();
                        // GSTINs equal to "URP" skip validation; any other value must pass
                        // GSTINValidation.
                        if (billList.fromGstin != "URP")
                            if (!GSTINValidation.IsGSTINValid(billList.fromGstin))
                            {
                                MessageBox.Show("INVALID GSTIN: \n[" + billList.fromGstin + "]\n[" + Convert.ToString(filteredRow["FromPartyName"]).Trim() + "]\n\nCorrect all GSTINs before generating JSON.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                                return;
                            }
                        billList.fromTrdName = RemoveSymbols(Convert.ToString(filteredRow["FromPartyName"]).Trim(), false);
                        billList.fromAddr1 = RemoveSymbols(Convert.ToString(filteredRow["FromPartyAdd1"]).Trim(), false);
                        billList.fromAddr2 = RemoveSymbols(Convert.ToString(filteredRow["FromPartyAdd2"]).Trim(), false);
                        billList.fromPlace = RemoveSymbols(Convert.ToString(filteredRow["FromPartyCity"]).Trim(), false);
                        // Only the digits are kept, so "12 345 6" becomes "123456" and passes,
                        // while a value with five digits is rejected below.
                        var fromPincode = RemoveLetters(Convert.ToString(filteredRow["FromPartyPin"]));

                        if (fromPincode.Length != 6)
                        {
                            MessageBox.Show("INVALID PINCODE: \n[" + Convert.ToString(filteredRow["FromPartyPin"]).Trim() + "]\n[" + Convert.ToString(filteredRow["FromPartyName"]).Trim() + "]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }
                        billList.fromPincode = string.IsNullOrWhiteSpace(fromPincode) ? 0 : Convert.ToInt32(fromPincode);

                        // The trimmed state name must match a state_name row exactly. With no
                        // match, [0] throws and the outer catch shows the exception and closes the
                        // dialog.
                        billList.fromStateCode = Convert.ToInt32(dataTable.Select("state_name='" + Convert.ToString(filteredRow["FromPartyState"]).Trim() + "'")[0]["state_code"]);
                        billList.actualFromStateCode = billList.fromStateCode;

                        billList.toGstin = Convert.ToString(filteredRow["ToPartyGSTIN"]).Trim();
                        if (billList.toGstin != "URP")
                            if (!GSTINValidation.IsGSTINValid(billList.toGstin))
                            {
                                MessageBox.Show("INVALID GSTIN: \n[" + billList.toGstin + "]\n[" + Convert.ToString(filteredRow["ToPartyName"]).Trim() + "]\n\nCorrect all GSTINs before generating JSON.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                                return;
                            }
                        billList.toTrdName = RemoveSymbols(Convert.ToString(filteredRow["ToPartyName"]).Trim(), false);
                        billList.toAddr1 = RemoveSymbols(Convert.ToString(filteredRow["ToPartyAdd1"]).Trim(), false);
                        billList.toAddr2 = RemoveSymbols(Convert.ToString(filteredRow["ToPartyAdd2"]).Trim(), false);
                        billList.toPlace = RemoveSymbols(Convert.ToString(filteredRow["ToPartyCity"]).Trim(), false);

                        var toPincode = RemoveLetters(Convert.ToString(filteredRow["ToPartyPin"]));
                        if (toPincode.Length != 6)
                        {
                            MessageBox.Show("INVALID PINCODE: \n[" + Convert.ToString(filteredRow["ToPartyPin"]).Trim() + "]\n[" + Convert.ToString(filteredRow["ToPartyName"]).Trim() + "]", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                            return;
                        }
                        billList.toPincode = string.IsNullOrWhiteSpace(toPincode) ? 0 : Convert.ToInt32(toPincode);
                        billList.toStateCode = Convert.ToInt32(dataTable.Select("state_name='" + Convert.ToString(filteredRow["ToPartyState"]).Trim() + "'")[0]["state_code"]);
                        billList.actualToStateCode = billList.toStateCode;

                        // Amounts accumulate over the bill's item rows, so after the last row they
                        // hold the bill totals.
                        billList.totalValue += Convert.ToDecimal(filteredRow["taxable_amt"]);
                        billList.cgstValue += Convert.ToDecimal(filteredRow["cgst"]);
                        billList.sgstValue += Convert.ToDecimal(filteredRow["sgst"]);
                        billList.igstValue += Convert.ToDecimal(filteredRow["igst"]);
                        billList.cessValue += Convert.ToDecimal(filteredRow["cessAmt"]);
                        billList.TotNonAdvolVal += 0.00M;

                        // Each accumulated tax total is rounded to two places before it is summed.
                        var billTaxAmount = Math.Round(billList.cgstValue,2) + Math.Round(billList.sgstValue,2) + Math.Round(billList.igstValue,2) + Math.Round(billList.cessValue,2);
                        billList.totInvValue = Convert.ToDecimal(filteredRow["InvoiceValue"]);
                        // OthValue absorbs whatever the invoice value holds beyond taxable value
                        // plus tax. Example: taxable 150, tax 27 and invoice 177.20 give OthValue
                        // 0.20; if the invoice is 177, it is 0.
                        billList.OthValue = billList.totInvValue; //so as to forcefully equalise the math.
                        billList.OthValue -= (billList.totalValue + billTaxAmount);

                        // Road, rail, air and ship map to 1 to 4; any other mode leaves the
                        // property at its default.
                        if (Convert.ToString(filteredRow["TransMode"]).Trim().ToUpper() == "ROAD")
                            billList.transMode = 1;
                        else if (Convert.ToString(filteredRow["TransMode"]).Trim().ToUpper() == "RAIL")
                            billList.transMode = 2;
                        else if (Convert.ToString(filteredRow["TransMode"]).Trim().ToUpper() == "AIR")
                            billList.transMode = 3;
                        else if (Convert.ToString(filteredRow["TransMode"]).Trim().ToUpper() == "SHIP")
                            billList.transMode = 4;

                        // A blank distance becomes 0; any other value must convert to an integer,
                        // or the catch ends the export.
                        billList.transDistance = string.IsNullOrWhiteSpace(Convert.ToString(filteredRow["Distance"])) ? 0 : Convert.ToInt32(filteredRow["Distance"]);

                        billList.transporterName = RemoveSymbols(Convert.ToString(filteredRow["TransName"]).Trim(), false);

                        billList.transporterId = Convert.ToString(filteredRow["TransId"]).Trim();

                        billList.transDocNo = Convert.ToString(filteredRow["TarnsDocNo"]).Trim();

                        // The header date string is not re-parsed; only its dashes become slashes.
                        billList.transDocDate = string.IsNullOrWhiteSpace(Convert.ToString(filteredRow["TransDate"])) ? "" : Convert.ToString(filteredRow["TransDate"]).Replace('-', '/');

                        billList.vehicleNo = Convert.ToString(filteredRow["VehicleNo"]).Trim();

                        billList.vehicleType = "R";

                        // Takes the first item's HSN, replacing it with a later item's HSN only
                        // while the current one is shorter than four characters. Example: "12" is
                        // replaced by a later "1234", which then stays.
                        if (string.IsNullOrWhiteSpace(Convert.ToString(billList.mainHsnCode)) || Convert.ToString(billList.mainHsnCode).Length < 4)
                            billList.mainHsnCode = Convert.ToString(filteredRow["HSN"]).Trim();

                        var itemNos = new DataObjectsEWB.itemList();
                        itemNos.itemNo = itemNo;
                        itemNos.productName = RemoveSymbols(Convert.ToString(filteredRow["ProductName"]).Trim(), false);
                        itemNos.productDesc = Convert.ToString(filteredRow["Desciption"]).Trim();
                        // With removeSpace true every non-alphanumeric character is removed, so
                        // "12.34" becomes "1234".
                        itemNos.hsnCode = RemoveSymbols(Convert.ToString(filteredRow["HSN"]), true).Trim();
                        itemNos.quantity = Math.Round(Convert.ToDecimal(filteredRow["Qty"]),2);
                        itemNos.qtyUnit = "NOS";
                        itemNos.taxableAmount = Math.Round(Convert.ToDecimal(filteredRow["taxable_amt"]),2);
                        // Splits a TaxRate such as "9.00+9.00+0+0.00+0" into parts. The first four
                        // fill sgst, cgst, igst and cess rates in that order, and the fifth is
                        // ignored.
                        string[] strSplit = Convert.ToString(filteredRow["TaxRate"]).Split('+');
                        itemNos.sgstRate = Convert.ToDecimal(strSplit[0].Trim());
                        itemNos.cgstRate = Convert.ToDecimal(strSplit[1].Trim());
                        itemNos.igstRate = Convert.ToDecimal(strSplit[2].Trim());
                        itemNos.cessRate = Convert.ToDecimal(strSplit[3].Trim());
                        billList.itemList.Add(itemNos);
                        itemNo++;
                    }
                    billLists.Add(billList);
                }

                // The version string is a fixed value written into every file.
                eWayBill.version = "1.0.0621";
                eWayBill.billLists = billLists;
                // WriteAllText creates the file or overwrites an existing one.
                File.WriteAllText(saveFilePath, Newtonsoft.Json.JsonConvert.SerializeObject(eWayBill));
                MessageBox.Show("E-Way Bill JSON File Exported successfully!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    // Same close sequence as the Excel path: the flag first, then Close on the UI
                    // thread.
                    this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                this.BeginInvoke(new Action(() => { excelLoaded = true; this.Close(); }));
            }
        }

        /// <summary>
        /// Accepts 1 to 16 characters drawn only from letters, digits, '/' and '-'. Example:
        /// "INV/24-001" passes, while "INV#1" and any 17-character value fail.
        /// </summary>
        bool IsInvoiceNoValid(string invNo)
        {
            try
            {
                // only a-z, A-Z, 0-9 and - and / are allowed in invoice no
                // max 16 chars allowed
                // rest all symbols are not allowed.

                if (string.IsNullOrWhiteSpace(invNo))
                    return false;

                if (invNo.Length>16)
                    return false;

                // The pattern is anchored at both ends, so a single disallowed character anywhere
                // fails the match.
                Match match = Regex.Match(invNo, @"^[a-zA-Z0-9/-]*$", RegexOptions.IgnoreCase);
                // Here we check the Match instance.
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
        /// Replaces each run of characters other than ASCII letters and digits with one space, or
        /// with nothing when removeSpace is true. Example: "A-1, Main St." becomes "A 1 Main St "
        /// or "A1MainSt". If the regex throws, as it does on null, the input is returned unchanged.
        /// </summary>
        string RemoveSymbols(string str, bool removeSpace)
        {
            try
            {
                if (removeSpace)
                    return Regex.Replace(str, @"[^0-9a-zA-Z]+", " ").Replace(" ", "");
                else
                    return Regex.Replace(str, @"[^0-9a-zA-Z]+", " ");
            }
            catch
            {
                return str;
            }
        }

        /// <summary>
        /// Removes every non-digit character, not only letters: "PIN 12-34" becomes "1234". If the
        /// regex throws, the input is returned unchanged.
        /// </summary>
        string RemoveLetters(string str)
        {
            try
            {
                return Regex.Replace(str, "[^0-9]+", "");
            }
            catch
            {
                return str;
            }
        }
    }
}
