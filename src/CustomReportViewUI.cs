/*
 * Builds one configurable report, shows it in a grid, and lets the user search it, save it as an
 * Excel sheet or pass the sheet to a mail program. The report type picks a Get...Report method.
 * That method wraps a fixed SQL derived table in an outer SELECT of the chosen columns, adds a
 * period test and the ? markers from GetFilterString, fills a DataTable through OleDb on a worker
 * task and appends a totals row. BeginInvoke hands the table to the grid, and
 * SetDGVColumnProperties styles it and ends the wait cursor. _filterValues must match the last
 * filter string built, and _sumRowAdded tells the export whether the last row is totals.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using ExcelExport;
using System.Diagnostics;

namespace JalsaVan
{
    public partial class CustomReportViewUI : Form
    {
        #region VARIABLES
        /// <summary>
        /// When true, each report method wraps the chosen columns listed in its numCols array in
        /// SUM and puts every other chosen column into GROUP BY. When false the rows come back
        /// ungrouped, except in the party statement, which groups in both cases.
        /// </summary>
        private bool _groupReport;
        /// <summary>
        /// Column aliases of the chosen derived table, pasted into the outer SELECT and GROUP BY
        /// text exactly as given. Their order becomes the column order of the grid and of the
        /// exported sheet, and the party statement checks it for doc_date to decide its ORDER BY.
        /// </summary>
        private string[] _selectColumns;
        /// <summary>
        /// Supplies the report period, the filter tables read by GetFilterString and the heading
        /// line written into the export. Most report methods bind Period.FromDate and Period.ToDate
        /// to their first two markers; the party statement instead applies the period in memory
        /// after the query.
        /// </summary>
        private UserInputParameters _userInput = null;
        /// <summary>
        /// Compared against fixed type strings in CustomReportViewUI_Shown to pick the report
        /// method, and read again by GetFilterString and GetPartyBalanceFilterString to choose
        /// between customer, supplier and party column names.
        /// </summary>
        private string _reportType = "";
        /// <summary>
        /// Stays empty when the form is built by the first constructor. The heading then keeps its
        /// designer text, and the suggested Excel file name starts with an underscore, since the
        /// name is joined to the rest with "_".
        /// </summary>
        private string _customReportName = "";
        /// <summary>
        /// Only the second constructor reads this row; after construction every value needed from
        /// it has already been copied into the other fields.
        /// </summary>
        private DataRow _selectedReportInfo = null;
        /// <summary>
        /// Reset to false at the start of each totals step and set when any sum succeeds, so it
        /// reflects only the latest report run. ExportToExcel reads it to bold the sheet row that
        /// follows the last data row, where the totals row sits.
        /// </summary>
        private bool _sumRowAdded = false;
        // VALUES FOR THE ? MARKERS OF THE LAST BUILT FILTER STRING
        private List<object> _filterValues = new List<object>();

        // QUERY TO GET SALE REPORT TABLE
        private string _saleQuery = @" (SELECT fatr0101.tax_cd AS tax_code, fatr0101.inv_tp AS bill_type, fatr0101.inv_no AS bill_no, fatr0101.inv_dt AS bill_date, 
                        fatr0102.rate AS sale_rate, 
                        ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_p * -1), fatr0102.qty_p), 4) AS qty, 
                        ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_fre * -1), fatr0102.qty_fre), 4) AS qty_free, 
                        fatr0102.deal AS qty_deal, 
                        ROUND(IIF(fatr0102.goods_tp='R', ((fatr0102.qty_p+fatr0102.qty_fre) * -1), (fatr0102.qty_p+fatr0102.qty_fre)), 4) AS qty_total, 
                        fatr0102.tot_amt AS gross_amt, 
                        fatr0102.dis_per AS discount_rate, 
                        fatr0102.tot_dis AS discount_amt, 
                        fatr0102.sche_per AS scheme_rate, 
                        fatr0102.tot_sche AS scheme_amt, 
                        fatr0102.sale_amt AS taxable_amt, 
                        fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, 
                        IIF(fatr0101.tax_cd <> 'S', fatr0102.tot_hc, 000000000.00) AS igst_amt, 
                        IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 000000000.00) AS sgst_amt, 
                        IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 000000000.00) AS cgst_amt, 
                        (fatr0102.tot_hc +fatr0102.tot_hc2) AS gst_amt, 
                        fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 +fatr0102.tot_cess AS net_sale_amt, fatr0101.net_amt1 AS bill_amt, 
                        fatr0102.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr0102.batch_no AS batch_no, fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fams1802.asr_cd AS sales_manager_code, fams1802.asr_nm AS sales_manager_name, fatr0101.rep_cd AS representative_code, fams1801.rep_nm AS representative_name, fatr0101.cus_cd AS customer_code, fams0401.cus_nm AS customer_name, 
                        fams0401.cus_gstin AS customer_gstin, fams0401.cus_pan AS customer_pan, fams0401.dl_no AS dl_no1, fams0401.dl_no1 AS dl_no2, fams0401.cus_add1 AS customer_address1, fams0401.cus_add2 AS customer_address2, fams0401.cus_city AS customer_city, 
                        fams0401.state_cd AS customer_state_code, fams2101.state_nm AS customer_state, fams0401.cus_ph AS customer_phone ,
                        TRIM(CMONTH(fatr0101.inv_dt) + '     ')  AS bill_month,
                        fatr0102.cess_per AS cess_rate, fatr0102.tot_cess AS cess_amt, fatr0102.mrp, ROUND( (fatr0102.net_purc * 100 / (100+(fatr0102.hc_per + fatr0102.hc_per2))), 4) AS purchase_rate, fatr0102.net_purc AS purchase_cost, (ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_p * -1), fatr0102.qty_p), 4)) * fatr0102.net_purc AS purchase_cost_total,
                        (fatr0102.sdis_per) AS discount_special_rate, (fatr0102.tot_dis1) AS discount_special_amt, fatr0102.tot_dis + fatr0102.tot_sche + fatr0102.tot_dis1 AS discount_total, 
                        (fatr0102.sale_amt - ROUND( (fatr0102.net_purc * ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_p * -1), fatr0102.qty_p), 4) * 100 / (100+(fatr0102.hc_per + fatr0102.hc_per2))), 2)) AS profit_margin_amt,
                        (fatr0102.sche_per) AS scheme_rate, fatr0102.exp_dt  AS expiry, 
                        fams0301.bl_qty AS stock_current, (fams0301.bl_qty * fams0301.net_purc) AS stock_value, IIF(fams0401.bl_typ1='Debit', fams0401.bl_amt1, fams0401.bl_amt1 * -1) AS customer_balance, fams0401.cr_days AS credit_days, (fatr0101.inv_dt + fams0401.cr_days) AS due_date, (DATE() - (fatr0101.inv_dt + fams0401.cr_days)) AS overdue_days, (fatr0101.recd_amt1 + fatr0101.recd_amt2) AS received_amt, (fatr0101.net_amt1 - (fatr0101.recd_amt1 + fatr0101.recd_amt2)) AS balance_amt,
						fams0301.gstitem_cd AS item_gst_type, fams0301.group_cd AS group_code, fams0401.cus_area AS customer_area, fatr0101.case_qty, fatr0101.add_amt AS particular_add_amt, fatr0101.less_amt AS particular_less_amt, fams0401.cus_nm1 AS customer_id, fams0301.item_nm1 AS item_id, 
                        fatr0101.add_dis AS add_amt_type1, fatr0101.add_amt AS add_amt1, fatr0101.less_dis AS less_amt_type1, fatr0101.less_amt AS less_amt1
                        FROM fatr0102, fams0301, fatr0101, fams0401, fams2101, fams0501, fams1801, fams1802
                        WHERE fatr0102.item_cd = fams0301.item_cd 
                        AND fatr0102.inv_no = fatr0101.inv_no 
                        AND fatr0101.cus_cd = fams0401.cus_cd 
                        AND fams0401.state_cd = fams2101.state_cd 
                        AND fams0301.com_cd = fams0501.com_cd 
                        AND fatr0101.rep_cd = fams1801.rep_cd 
                        AND fams1801.asr_cd = fams1802.asr_cd
                        AND ((fatr0101.inv_no LIKE 'T%') OR (fatr0101.inv_no LIKE 'S%') OR (fatr0101.inv_no LIKE 'R%'))
                        ORDER BY bill_date, bill_no) AS sale_table";

        // QUERY TO GET SALE REPORT TABLE WITH ESTIMATE BILLS
        private string _saleWithEstimateQuery = @" (SELECT fatr0101.tax_cd AS tax_code, fatr0101.inv_tp AS bill_type, fatr0101.inv_no AS bill_no, fatr0101.inv_dt AS bill_date, 
                        fatr0102.rate AS sale_rate, 
                        ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_p * -1), fatr0102.qty_p), 4) AS qty, 
                        ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_fre * -1), fatr0102.qty_fre), 4) AS qty_free, 
                        fatr0102.deal AS qty_deal, 
                        ROUND(IIF(fatr0102.goods_tp='R', ((fatr0102.qty_p+fatr0102.qty_fre) * -1), (fatr0102.qty_p+fatr0102.qty_fre)), 4) AS qty_total, 
                        fatr0102.tot_amt AS gross_amt, 
                        fatr0102.dis_per AS discount_rate, 
                        fatr0102.tot_dis AS discount_amt, 
                        fatr0102.sche_per AS scheme_rate, 
                        fatr0102.tot_sche AS scheme_amt, 
                        fatr0102.sale_amt AS taxable_amt, 
                        fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, 
                        IIF(fatr0101.tax_cd <> 'S', fatr0102.tot_hc, 000000000.00) AS igst_amt, 
                        IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 000000000.00) AS sgst_amt, 
                        IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 000000000.00) AS cgst_amt, 
                        (fatr0102.tot_hc +fatr0102.tot_hc2) AS gst_amt, 
                        fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 +fatr0102.tot_cess AS net_sale_amt, fatr0101.net_amt1 AS bill_amt, 
                        fatr0102.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr0102.batch_no AS batch_no, fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fams1802.asr_cd AS sales_manager_code, fams1802.asr_nm AS sales_manager_name, fatr0101.rep_cd AS representative_code, fams1801.rep_nm AS representative_name, fatr0101.cus_cd AS customer_code, fams0401.cus_nm AS customer_name, 
                        fams0401.cus_gstin AS customer_gstin, fams0401.cus_pan AS customer_pan, fams0401.dl_no AS dl_no1, fams0401.dl_no1 AS dl_no2, fams0401.cus_add1 AS customer_address1, fams0401.cus_add2 AS customer_address2, fams0401.cus_city AS customer_city, 
                        fams0401.state_cd AS customer_state_code, fams2101.state_nm AS customer_state, fams0401.cus_ph AS customer_phone,
                        TRIM(CMONTH(fatr0101.inv_dt) + '     ') AS bill_month,
                        fatr0102.cess_per AS cess_rate, fatr0102.tot_cess AS cess_amt, fatr0102.mrp, ROUND( (fatr0102.net_purc * 100 / (100+(fatr0102.hc_per + fatr0102.hc_per2))), 4) AS purchase_rate, fatr0102.net_purc AS purchase_cost, (ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_p * -1), fatr0102.qty_p), 4)) * fatr0102.net_purc AS purchase_cost_total,
                        (fatr0102.sdis_per) AS discount_special_rate, (fatr0102.tot_dis1) AS discount_special_amt, fatr0102.tot_dis + fatr0102.tot_sche + fatr0102.tot_dis1 AS discount_total, 
                        (fatr0102.sale_amt - ROUND( (fatr0102.net_purc * ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_p * -1), fatr0102.qty_p), 4) * 100 / (100+(fatr0102.hc_per + fatr0102.hc_per2))), 2)) AS profit_margin_amt,
                        (fatr0102.sche_per) AS scheme_rate, fatr0102.exp_dt AS expiry, 
                        fams0301.bl_qty AS stock_current, (fams0301.bl_qty * fams0301.net_purc) AS stock_value,  IIF(fams0401.bl_typ1='Debit', fams0401.bl_amt1, fams0401.bl_amt1 * -1) AS customer_balance, fams0401.cr_days AS credit_days, (fatr0101.inv_dt + fams0401.cr_days) AS due_date, (DATE() - (fatr0101.inv_dt + fams0401.cr_days)) AS overdue_days, (fatr0101.recd_amt1 + fatr0101.recd_amt2) AS received_amt, (fatr0101.net_amt1 - (fatr0101.recd_amt1 + fatr0101.recd_amt2)) AS balance_amt, 
						fams0301.gstitem_cd AS item_gst_type, fams0301.group_cd AS group_code, fams0401.cus_area AS customer_area, fatr0101.case_qty, fatr0101.add_amt AS particular_add_amt, fatr0101.less_amt AS particular_less_amt, fams0401.cus_nm1 AS customer_id, fams0301.item_nm1 AS item_id, 
                        fatr0101.add_dis AS add_amt_type1, fatr0101.add_amt AS add_amt1, fatr0101.less_dis AS less_amt_type1, fatr0101.less_amt AS less_amt1
                        FROM fatr0102, fams0301, fatr0101, fams0401, fams2101, fams0501, fams1801, fams1802
                        WHERE fatr0102.item_cd = fams0301.item_cd 
                        AND fatr0102.inv_no = fatr0101.inv_no 
                        AND fatr0101.cus_cd = fams0401.cus_cd 
                        AND fams0401.state_cd = fams2101.state_cd 
                        AND fams0301.com_cd = fams0501.com_cd 
                        AND fatr0101.rep_cd = fams1801.rep_cd 
                        AND fams1801.asr_cd = fams1802.asr_cd
                        ORDER BY bill_date, bill_no) AS sale_table";

        // QUERY TO GET PURCHASE REPORT TABLE
        private string _purchaseQuery = @" (SELECT fatr0401.tax_cd AS tax_code, fatr0401.inv_tp AS bill_type, fatr0401.rec_no AS receive_no, fatr0401.bill_no, fatr0401.recd_dt AS receive_date, fatr0401.bill_dt AS bill_date, 
                        fatr0401.net_amt1 AS bill_amt,
                        ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_p * - 1), fatr0402.qty_p), 4) AS qty, ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_fre * - 1), fatr0402.qty_fre), 4) AS qty_free, 
                        ROUND(IIF(fatr0402.goods_tp = 'R', ((fatr0402.qty_p + fatr0402.qty_fre) * - 1), (fatr0402.qty_p + fatr0402.qty_fre)), 4) AS qty_total, 
                        fatr0401.sup_cd AS supplier_code, fams0601.sup_nm AS supplier_name, fams0601.sup_gstin AS supplier_gstin, fams0601.sup_pan AS supplier_pan, fams0601.dl_no AS dl_no1, fams0601.dl_no1 AS dl_no2, fams0601.sup_add1 AS supplier_address1, fams0601.sup_add2 AS supplier_address2, fams0601.sup_city AS supplier_city, 
                        fams0601.state_cd AS supplier_state_code, fams2101.state_nm AS supplier_state, 
                        fams0601.sup_ph AS supplier_phone,
                        TRIM(CMONTH(fatr0401.bill_dt) + '     ') AS bill_month, TRIM(CMONTH(fatr0401.recd_dt) + '     ') AS receive_month,
                        fams0301.hsn_cd AS hsn_code, fatr0402.item_cd AS item_code, 
                        fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr0402.batch_no, 
                        fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fatr0402.purc_rt AS purchase_rate, fatr0402.tot_amt AS gross_amt, fatr0402.tot_dis AS discount_amt, 
                        fatr0402.tot_sche AS scheme_amt, fatr0402.purc_amt AS taxable_amt, 
                        fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, 
                        IIF(fatr0401.tax_cd <> 'S', fatr0402.tot_hc, 000000000.00) AS igst_amt, 
                        IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 000000000.00) AS sgst_amt, 
                        IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 000000000.00) AS cgst_amt, 
                        fatr0402.tot_hc + fatr0402.tot_hc2 AS gst_amt, 
                        fatr0402.cess_per AS cess_rate, fatr0402.tot_cess AS cess_amt, 
                        fatr0402.purc_amt + fatr0402.tot_hc + fatr0402.tot_hc2 + fatr0402.tot_cess AS net_amt, 
                        fatr0402.deal AS qty_deal, 
                        fatr0402.purc_dis AS discount_rate, fatr0402.sche_per AS scheme_rate, 
                        (fatr0402.tot_dis + fatr0402.tot_sche) AS discount_total, 
                        fatr0402.net_purc AS purchase_cost, fatr0402.mrp, fatr0402.exp_dt AS expiry, 
                        fams0301.bl_qty AS stock_current, (fams0301.bl_qty * fams0301.net_purc) AS stock_value, 
                        IIF(fams0601.bl_typ1='Debit', fams0601.bl_amt1, fams0601.bl_amt1 * -1) AS supplier_balance, 
						fams0301.gstitem_cd AS item_gst_type, fams0301.group_cd AS group_code, fams0601.sup_area AS supplier_area, 
                        fatr0401.add_dis AS add_amt_type1, fatr0401.add_amt AS add_amt1, fatr0401.add_dis1 AS add_amt_type2, fatr0401.add_amt1 AS add_amt2,
                        fatr0401.less_dis AS less_amt_type1, fatr0401.less_amt AS less_amt1, fatr0401.less_dis1 AS less_amt_type2, fatr0401.less_amt1 AS less_amt2,
                        fatr0402.net_rate AS sale_net_rate, 
                        fatr0402.net_rate * ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_p * - 1), fatr0402.qty_p), 4)  AS sale_net_amt
                        FROM fatr0402, fatr0401, fams0601, fams0301, fams0501, fams2101
                        WHERE fatr0402.trn_id + fatr0402.rec_no = fatr0401.trn_id + fatr0401.rec_no 
                        AND fatr0401.sup_cd = fams0601.sup_cd
                        AND fatr0402.item_cd = fams0301.item_cd
                        AND fams0301.com_cd = fams0501.com_cd
                        AND fams0601.state_cd = fams2101.state_cd
                        AND (fatr0401.trn_id = '07') 
                        AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%')
                        ORDER BY receive_date, receive_no) AS purchase_table";

        // QUERY TO GET PURCHASE REPORT TABLE WITH ESTIMATE BILLS
        private string _purchaseWithEstimateQuery = @" (SELECT fatr0401.tax_cd AS tax_code, fatr0401.inv_tp AS bill_type, fatr0401.rec_no AS receive_no, fatr0401.bill_no, fatr0401.recd_dt AS receive_date, fatr0401.bill_dt AS bill_date, 
                        fatr0401.net_amt1 AS bill_amt,
                        ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_p * - 1), fatr0402.qty_p), 4) AS qty, ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_fre * - 1), fatr0402.qty_fre), 4) AS qty_free, 
                        ROUND(IIF(fatr0402.goods_tp = 'R', ((fatr0402.qty_p + fatr0402.qty_fre) * - 1), (fatr0402.qty_p + fatr0402.qty_fre)), 4) AS qty_total, 
                        fatr0401.sup_cd AS supplier_code, fams0601.sup_nm AS supplier_name, fams0601.sup_gstin AS supplier_gstin, fams0601.sup_pan AS supplier_pan, fams0601.dl_no AS dl_no1, fams0601.dl_no1 AS dl_no2, fams0601.sup_add1 AS supplier_address1, fams0601.sup_add2 AS supplier_address2, fams0601.sup_city AS supplier_city, 
                        fams0601.state_cd AS supplier_state_code, fams2101.state_nm AS supplier_state, 
                        fams0601.sup_ph AS supplier_phone, 
                        TRIM(CMONTH(fatr0401.bill_dt) + '     ') AS bill_month, TRIM(CMONTH(fatr0401.recd_dt) + '     ') AS receive_month,
                        fams0301.hsn_cd AS hsn_code, fatr0402.item_cd AS item_code, 
                        fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr0402.batch_no, 
                        fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fatr0402.purc_rt AS purchase_rate, fatr0402.tot_amt AS gross_amt, fatr0402.tot_dis AS discount_amt, 
                        fatr0402.tot_sche AS scheme_amt, fatr0402.purc_amt AS taxable_amt, 
                        fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, 
                        IIF(fatr0401.tax_cd <> 'S', fatr0402.tot_hc, 000000000.00) AS igst_amt, 
                        IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 000000000.00) AS sgst_amt, 
                        IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 000000000.00) AS cgst_amt, 
                        fatr0402.tot_hc + fatr0402.tot_hc2 AS gst_amt, 
                        fatr0402.cess_per AS cess_rate, fatr0402.tot_cess AS cess_amt, 
                        fatr0402.purc_amt + fatr0402.tot_hc + fatr0402.tot_hc2 + fatr0402.tot_cess AS net_amt, 
                        fatr0402.deal AS qty_deal, 
                        fatr0402.purc_dis AS discount_rate, fatr0402.sche_per AS scheme_rate, 
                        (fatr0402.tot_dis + fatr0402.tot_sche) AS discount_total, 
                        fatr0402.net_purc AS purchase_cost, fatr0402.mrp, fatr0402.exp_dt AS expiry, 
                        fams0301.bl_qty AS stock_current, (fams0301.bl_qty * fams0301.net_purc) AS stock_value, 
                        IIF(fams0601.bl_typ1='Debit', fams0601.bl_amt1, fams0601.bl_amt1 * -1) AS supplier_balance, 
						fams0301.gstitem_cd AS item_gst_type, fams0301.group_cd AS group_code, fams0601.sup_area AS supplier_area, 
                        fatr0401.add_dis AS add_amt_type1, fatr0401.add_amt AS add_amt1, fatr0401.add_dis1 AS add_amt_type2, fatr0401.add_amt1 AS add_amt2,
                        fatr0401.less_dis AS less_amt_type1, fatr0401.less_amt AS less_amt1, fatr0401.less_dis1 AS less_amt_type2, fatr0401.less_amt1 AS less_amt2,
                        fatr0402.net_rate AS sale_net_rate,
                        fatr0402.net_rate * ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_p * - 1), fatr0402.qty_p), 4) AS sale_net_amt
                        FROM fatr0402, fatr0401, fams0601, fams0301, fams0501, fams2101
                        WHERE fatr0402.trn_id + fatr0402.rec_no = fatr0401.trn_id + fatr0401.rec_no 
                        AND fatr0401.sup_cd = fams0601.sup_cd
                        AND fatr0402.item_cd = fams0301.item_cd
                        AND fams0301.com_cd = fams0501.com_cd
                        AND fams0601.state_cd = fams2101.state_cd
                        AND (fatr0401.trn_id = '07') 
                        ORDER BY receive_date, receive_no) AS purchase_table";

        // QUERY TO GET CREDIT NOTE CUST REPORT
        private string _creditNoteCustQuery = @" (SELECT fatr1501.tax_cd AS tax_code, 
                        TRIM(CMONTH(fatr1501.acc_dt) + '     ')  AS credit_note_month,
                        fatr1501.acc_no AS credit_note_no, fatr1501.acc_dt AS credit_note_date, fatr1501.bill_no AS ref_bill_no, fatr1501.bill_dt AS ref_bill_date, 
                        fatr1501.net_amt1 AS credit_note_amt, fatr1502.stock_ind AS stock_update, fatr1502.remark, fatr1502.rate, 
                        ROUND(fatr1502.qty_p, 4) AS qty, ROUND(fatr1502.qty_fre, 4) AS qty_free, fatr1502.deal AS qty_deal, ROUND(fatr1502.qty_p + fatr1502.qty_fre, 4) AS qty_total, 
                        fatr1502.tot_amt AS gross_amt, fatr1502.dis_per AS discount_rate, fatr1502.tot_dis AS discount_amt, 
                        fatr1502.tot_amt - fatr1502.tot_dis AS taxable_amt, fatr1502.mrp, 
                        IIF(fatr1501.tax_cd <> 'S', fatr1502.tot_tax, 000000000.00) AS igst_amt, 
                        IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 000000000.00) AS sgst_amt, 
                        IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 000000000.00) AS cgst_amt, 
                        (fatr1502.tot_tax +fatr1502.tot_tax2) AS gst_amt, fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate, 
                        fatr1502.cess_per AS cess_rate, fatr1502.tot_cess AS cess_amt, fatr1502.tot_tax AS tax1_amt, fatr1502.tot_tax2 AS tax2_amt, 
                        fatr1502.tot_amt - fatr1502.tot_dis + fatr1502.tot_tax + fatr1502.tot_tax2 + fatr1502.tot_cess AS net_amt, 
                        fams0401.state_cd AS state_code, fams2101.state_nm AS pos, 
                        fatr1502.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr1502.batch_no,  fatr1502.exp_dt AS expiry,  fatr1502.net_purc AS purchase_cost, 
                        fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fams1802.asr_cd AS sales_manager_code, fams1802.asr_nm AS sales_manager_name, 
                        fatr1501.rep_cd AS representative_code, fams1801.rep_nm AS representative_name,
                        fatr1501.acc_cd AS customer_code, fams0401.cus_nm AS customer_name, 
                        fams0401.cus_gstin AS customer_gstin, fams0401.cus_pan AS customer_pan, fams0401.dl_no AS dl_no1, fams0401.dl_no1 AS dl_no2, fams0401.cus_add1 AS customer_address1, fams0401.cus_add2 AS customer_address2, 
                        fams0401.cus_city AS customer_city, fams0401.state_cd AS customer_state_code, fams2101.state_nm AS customer_state, 
                        fams0401.cus_ph AS customer_phone,
						fams0301.gstitem_cd AS item_gst_type, fams0301.group_cd AS group_code, fams0401.cus_area AS customer_area
                        FROM fatr1501, fatr1502, fams0301, fams0501, fams0401, fams2101 , fams1801, fams1802
                        WHERE fatr1501.acc_no = fatr1502.acc_no 
                        AND fatr1502.item_cd = fams0301.item_cd 
                        AND fams0301.com_cd = fams0501.com_cd
                        AND fatr1501.acc_cd = fams0401.cus_cd 
                        AND fatr1501.rep_cd = fams1801.rep_cd
                        AND fams1801.asr_cd = fams1802.asr_cd
                        AND fams0401.state_cd = fams2101.state_cd
                        AND (fatr1501.bill_tp = 'T') 
                        AND (fatr1501.note_tp = 'Goods') 
                        AND (LEFT(fatr1501.acc_no, 1) = 'C') 
                        AND (fatr1501.acc_tp = 'CUST') AND (`TRIM`(fams0401.cus_gstin) <> '')) AS credit_note_cust_table";

        // QUERY TO GET CREDIT NOTE CUST REPORT WITH ESTIMATE BILLS
        private string _creditNoteCustWithEstimateQuery = @" (SELECT fatr1501.tax_cd AS tax_code, 
                        TRIM(CMONTH(fatr1501.acc_dt) + '     ')  AS credit_note_month,
                        fatr1501.acc_no AS credit_note_no, fatr1501.acc_dt AS credit_note_date, fatr1501.bill_no AS ref_bill_no, fatr1501.bill_dt AS ref_bill_date, 
                        fatr1501.net_amt1 AS credit_note_amt, fatr1502.stock_ind AS stock_update, fatr1502.remark, fatr1502.rate, 
                        ROUND(fatr1502.qty_p, 4) AS qty, ROUND(fatr1502.qty_fre, 4) AS qty_free, fatr1502.deal AS qty_deal, ROUND(fatr1502.qty_p + fatr1502.qty_fre, 4) AS qty_total, 
                        fatr1502.tot_amt AS gross_amt, fatr1502.dis_per AS discount_rate, fatr1502.tot_dis AS discount_amt, 
                        fatr1502.tot_amt - fatr1502.tot_dis AS taxable_amt, fatr1502.mrp, 
                        IIF(fatr1501.tax_cd <> 'S', fatr1502.tot_tax, 000000000.00) AS igst_amt, 
                        IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 000000000.00) AS sgst_amt, 
                        IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 000000000.00) AS cgst_amt, 
                        (fatr1502.tot_tax +fatr1502.tot_tax2) AS gst_amt, fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate, 
                        fatr1502.cess_per AS cess_rate, fatr1502.tot_cess AS cess_amt, fatr1502.tot_tax AS tax1_amt, fatr1502.tot_tax2 AS tax2_amt, 
                        fatr1502.tot_amt - fatr1502.tot_dis + fatr1502.tot_tax + fatr1502.tot_tax2 + fatr1502.tot_cess AS net_amt, 
                        fams0401.state_cd AS state_code, fams2101.state_nm AS pos, 
                        fatr1502.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr1502.batch_no,  fatr1502.exp_dt AS expiry,  fatr1502.net_purc AS purchase_cost, 
                        fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fams1802.asr_cd AS sales_manager_code, fams1802.asr_nm AS sales_manager_name, 
                        fatr1501.rep_cd AS representative_code, fams1801.rep_nm AS representative_name,
                        fatr1501.acc_cd AS customer_code, fams0401.cus_nm AS customer_name, 
                        fams0401.cus_gstin AS customer_gstin, fams0401.cus_pan AS customer_pan, fams0401.dl_no AS dl_no1, fams0401.dl_no1 AS dl_no2, fams0401.cus_add1 AS customer_address1, fams0401.cus_add2 AS customer_address2, 
                        fams0401.cus_city AS customer_city, fams0401.state_cd AS customer_state_code, fams2101.state_nm AS customer_state, 
                        fams0401.cus_ph AS customer_phone,
						fams0301.gstitem_cd AS item_gst_type, fams0301.group_cd AS group_code, fams0401.cus_area AS customer_area
                        FROM fatr1501, fatr1502, fams0301, fams0501, fams0401, fams2101 , fams1801, fams1802
                        WHERE fatr1501.acc_no = fatr1502.acc_no 
                        AND fatr1502.item_cd = fams0301.item_cd 
                        AND fams0301.com_cd = fams0501.com_cd
                        AND fatr1501.acc_cd = fams0401.cus_cd 
                        AND fatr1501.rep_cd = fams1801.rep_cd
                        AND fams1801.asr_cd = fams1802.asr_cd
                        AND fams0401.state_cd = fams2101.state_cd
                        AND (fatr1501.note_tp = 'Goods') 
                        AND (LEFT(fatr1501.acc_no, 1) = 'C') 
                        AND (fatr1501.acc_tp = 'CUST')) AS credit_note_cust_table";

        // QUERY TO GET DEBIT NOTE SUPP REPORT
        private string _debitNoteSuppQuery = @" (SELECT fatr1501.tax_cd AS tax_code, TRIM(CMONTH(fatr1501.acc_dt) + ' ') AS debit_note_month,
                        fatr1501.acc_no AS debit_note_no, 
                        fatr1501.acc_dt AS debit_note_date, fatr1501.bill_no AS ref_bill_no, fatr1501.bill_dt AS ref_bill_date, 
                        fatr1501.net_amt1 AS debit_note_amt, fatr1502.stock_ind AS stock_update, fatr1502.remark, RIGHT(DTOC(fatr1502.exp_dt), 7) AS expiry , fatr1502.rate, 
                        ROUND(fatr1502.qty_p, 4) AS qty, ROUND(fatr1502.qty_fre, 4) AS qty_free, fatr1502.deal AS qty_deal, ROUND(fatr1502.qty_p + fatr1502.qty_fre, 4) AS qty_total, 
                        fatr1502.tot_amt AS gross_amt, fatr1502.dis_per AS discount_rate, fatr1502.tot_dis AS discount_amt, 
                        fatr1502.tot_amt - fatr1502.tot_dis AS taxable_amt, fatr1502.mrp, 
                        IIF(fatr1501.tax_cd <> 'S', fatr1502.tot_tax, 000000000.00) AS igst_amt, 
                        IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 000000000.00) AS sgst_amt, 
                        IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 000000000.00) AS cgst_amt, 
                        (fatr1502.tot_tax +fatr1502.tot_tax2) AS gst_amt, fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate, 
                        fatr1502.cess_per AS cess_rate, fatr1502.tot_cess AS cess_amt, fatr1502.tot_tax AS tax1_amt, fatr1502.tot_tax2 AS tax2_amt, 
                        fatr1502.tot_amt - fatr1502.tot_dis + fatr1502.tot_tax + fatr1502.tot_tax2 + fatr1502.tot_cess AS net_amt, fams0601.state_cd AS state_code, fams2101.state_nm AS pos, 
                        fatr1502.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr1502.batch_no, 
                        fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fatr1501.acc_cd AS supplier_code, fams0601.sup_nm AS supplier_name, 
                        fams0601.sup_gstin AS supplier_gstin, fams0601.sup_pan AS supplier_pan, fams0601.dl_no AS dl_no1, fams0601.dl_no1 AS dl_no2, fams0601.sup_add1 AS supplier_address1, fams0601.sup_add2 AS supplier_address2, 
                        fams0601.sup_city AS supplier_city, fams0601.state_cd AS supplier_state_code, fams2101.state_nm AS supplier_state, 
                        fams0601.sup_ph AS supplier_phone,
						fams0301.gstitem_cd AS item_gst_type, fams0301.group_cd AS group_code, fams0601.sup_area AS supplier_area
                        FROM fatr1501, fatr1502, fams0301, fams0501, fams0601, fams2101
                        WHERE fatr1501.acc_no = fatr1502.acc_no 
                        AND fatr1502.item_cd = fams0301.item_cd 
                        AND fams0301.com_cd = fams0501.com_cd
                        AND fatr1501.acc_cd = fams0601.sup_cd
                        AND fams0601.state_cd = fams2101.state_cd
                        AND (fatr1501.bill_tp = 'T') 
                        AND (fatr1501.note_tp = 'Goods') 
                        AND (LEFT(fatr1501.acc_no, 1) = 'D') 
                        AND (fatr1501.acc_tp = 'SUPP') AND (`TRIM`(fams0601.sup_gstin) <> '')) AS debit_note_supp_table";

        // QUERY TO GET DEBIT NOTE SUPP REPORT WITH ESTIMATE BILLS
        private string _debitNoteSuppWithEstimateQuery = @" (SELECT fatr1501.tax_cd AS tax_code, TRIM(CMONTH(fatr1501.acc_dt) + ' ') AS debit_note_month,
                        fatr1501.acc_no AS debit_note_no, 
                        fatr1501.acc_dt AS debit_note_date, fatr1501.bill_no AS ref_bill_no, fatr1501.bill_dt AS ref_bill_date, 
                        fatr1501.net_amt1 AS debit_note_amt, fatr1502.stock_ind AS stock_update, fatr1502.remark, RIGHT(DTOC(fatr1502.exp_dt), 7) AS expiry , fatr1502.rate, 
                        ROUND(fatr1502.qty_p, 4) AS qty, ROUND(fatr1502.qty_fre, 4) AS qty_free, fatr1502.deal AS qty_deal, ROUND(fatr1502.qty_p + fatr1502.qty_fre, 4) AS qty_total, 
                        fatr1502.tot_amt AS gross_amt, fatr1502.dis_per AS discount_rate, fatr1502.tot_dis AS discount_amt, 
                        fatr1502.tot_amt - fatr1502.tot_dis AS taxable_amt, fatr1502.mrp, 
                        IIF(fatr1501.tax_cd <> 'S', fatr1502.tot_tax, 000000000.00) AS igst_amt, 
                        IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 000000000.00) AS sgst_amt, 
                        IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 000000000.00) AS cgst_amt, 
                        (fatr1502.tot_tax +fatr1502.tot_tax2) AS gst_amt, fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate, 
                        fatr1502.cess_per AS cess_rate, fatr1502.tot_cess AS cess_amt, fatr1502.tot_tax AS tax1_amt, fatr1502.tot_tax2 AS tax2_amt, 
                        fatr1502.tot_amt - fatr1502.tot_dis + fatr1502.tot_tax + fatr1502.tot_tax2 + fatr1502.tot_cess AS net_amt, 
                        fams0601.state_cd AS state_code, fams2101.state_nm AS pos, 
                        fatr1502.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr1502.batch_no, 
                        fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fatr1501.acc_cd AS supplier_code, fams0601.sup_nm AS supplier_name, 
                        fams0601.sup_gstin AS supplier_gstin, fams0601.sup_pan AS supplier_pan, fams0601.dl_no AS dl_no1, fams0601.dl_no1 AS dl_no2, fams0601.sup_add1 AS supplier_address1, fams0601.sup_add2 AS supplier_address2, 
                        fams0601.sup_city AS supplier_city, fams0601.state_cd AS supplier_state_code, fams2101.state_nm AS supplier_state, 
                        fams0601.sup_ph AS supplier_phone ,
						fams0301.gstitem_cd AS item_gst_type, fams0301.group_cd AS group_code, fams0601.sup_area AS supplier_area
                        FROM fatr1501, fatr1502, fams0301, fams0501, fams0601, fams2101
                        WHERE fatr1501.acc_no = fatr1502.acc_no 
                        AND fatr1502.item_cd = fams0301.item_cd 
                        AND fams0301.com_cd = fams0501.com_cd
                        AND fatr1501.acc_cd = fams0601.sup_cd
                        AND fams0601.state_cd = fams2101.state_cd
                        AND (fatr1501.note_tp = 'Goods') 
                        AND (LEFT(fatr1501.acc_no, 1) = 'D') 
                        AND (fatr1501.acc_tp = 'SUPP')) AS debit_note_supp_table";

        // QUERY TO GET PRODUCT REPORT
        private string _productQuery = @" ( SELECT fams0301.item_cd AS item_code, fams0301.item_nm AS item_name, fams0301.com_cd AS company_code, 
                        fams0301.unit, fams0301.pack AS pack_case, fams0301.box_pack AS pack_box, fams0301.unit_pack AS pack_unit, 
                        fams0301.sale_rt AS last_sale_rate, fams0301.net_rate AS last_net_sale_rate, fams0301.mrp, fams0301.net_a AS lasT_sale_Rate_A, 
                        fams0301.net_b AS last_sale_Rate_b, fams0301.net_c AS last_sale_Rate_c, fams0301.gst_per AS gst_rate, fams0301.purc_rt AS last_purchase_rate, 
                        fams0301.op_qty AS stock_opening_qty, fams0301.bl_qty AS stock_current_qty, ROUND(fams0301.bl_qty * fams0301.net_purc, 2) AS stock_current_value, 
                        fams0301.sale_qty AS qty_out, fams0301.purc_qty AS qty_in, fams0301.net_purc AS last_purchase_cost,  fams0301.firm_cd AS firm_code, 
                        fams0301.last_sale AS last_sale_bill_no, fams0301.last_purc AS last_purchase_bill_no, fams0301.sale_dt AS last_sale_bill_date, 
                        fams0301.purc_dt AS last_purchase_bill_date, fams0301.cess_per AS cess_rate, fams0301.ord_qty AS order_qty, 
                        fams0301.ord_dt AS order_date, fams0301.hsn_cd AS hsn_code, fams0301.bar_code AS barcode, fams0301.gstitem_cd AS gst_type, 
                        fams0301.gstzero_cd AS nil_type, fams0301.trn_dt AS creation_date, fams0501.com_nm AS company_name, 
                        fams0501.com_mail AS company_mail1, fams0501.com_mail1 AS company_mail2, fams0301.dis_a AS discount_A, fams0301.dis_b AS discount_B, 
                        fams0301.dis_c AS discount_c, 
                        IIF(fams0301.group_cd21='2', 'NARCOTICS   ', IIF(fams0301.group_cd21='3', 'SCHEDULE_H1 ', '            '))  AS group_schedule,
                        fams0301.group_cd AS group_code, fams0301.part_dis AS content
                        FROM fams0301, fams0501 
                        WHERE fams0301.com_cd = fams0501.com_cd
                        ) AS product_table ";

        // QUERY TO GET RECEIPT REPORT
        private string _receiptQuery = @" (SELECT 'CREDIT' AS bill_type, fatr0105.pay_dt AS receipt_date,
                        fatr0105.cus_cd AS customer_code, fatr0105.inv_dt AS bill_date, fatr0105.inv_no AS bill_no,
                        fatr0105.recd_tp AS receipt_type, fatr0105.part_dis AS particular, fatr0105.acc_nm AS bank_name, fatr0105.rep_cd AS representative_code, fatr0105.agn_nm AS representative_name,
                        fams0401.cus_nm AS customer_name, fams0401.cus_gstin AS customer_gstin, fams0401.cus_pan AS customer_pan, fams0401.dl_no AS dl_no1, fams0401.dl_no1 AS dl_no2, fams0401.cus_add1 AS customer_address1, fams0401.cus_add2 AS customer_address2, 
                        fams0401.cus_city AS customer_city, fams0401.state_cd AS customer_state_code, fams0401.cus_ph AS customer_phone, fams0401.cus_area AS customer_area, fams0401.cus_mob AS customer_mobile,
                        IIF(fams0401.bl_typ1='Debit', fams0401.bl_amt1 * -1, fams0401.bl_amt1) AS customer_balance,
                        IIF(recd_tp='OPEN', amt_cr, 0000000.00) AS amount_credit_opening, IIF(recd_tp='OPEN', amt_dr, 0000000.00) AS amount_debit_opening,
                        IIF(recd_tp='CR_N', amt_cr, 0000000.00) AS amount_credit_crn, IIF(recd_tp='CR_N', amt_dr, 0000000.00) AS amount_debit_crn,
                        IIF(recd_tp='ADJU', amt_cr, 0000000.00) AS amount_credit_adjust, IIF(recd_tp='ADJU', amt_dr, 0000000.00) AS amount_debit_adjust,
                        IIF(recd_tp='CASH' OR recd_tp='CHEQ', amt_cr, 0000000.00) AS amount_credit, IIF(recd_tp='CASH' OR recd_tp='CHEQ', amt_dr, 0000000.00) AS amount_debit,
                        IIF(recd_tp='OPEN', 0000000000.00, fatr0105.amt_cr-fatr0105.amt_dr) AS receipt_amount
                        FROM fatr0105, fams0401 WHERE fatr0105.cus_cd = fams0401.cus_cd AND ((TRIM(fatr0105.inv_no)='') OR (fatr0105.inv_no LIKE 'T%') OR (fatr0105.inv_no LIKE 'S%') OR (fatr0105.inv_no LIKE 'R%') OR (fatr0105.inv_no LIKE '*T%') OR (fatr0105.inv_no LIKE '*S%') OR (fatr0105.inv_no LIKE '*R%'))
                        UNION ALL
                       SELECT fatr0101.inv_tp AS bill_type, fatr0101.inv_dt AS receipt_date,
                       fatr0101.cus_cd AS customer_code, fatr0101.inv_dt AS bill_date, fatr0101.inv_no AS bill_no, 'CASH' AS receipt_type, '' AS particular, '' AS bank_name, fatr0101.rep_cd AS representative_code, fams1801.rep_nm AS representative_name,
                        fams0401.cus_nm AS customer_name, fams0401.cus_gstin AS customer_gstin, fams0401.cus_pan AS customer_pan, fams0401.dl_no AS dl_no1, fams0401.dl_no1 AS dl_no2, fams0401.cus_add1 AS customer_address1, fams0401.cus_add2 AS customer_address2, 
                        fams0401.cus_city AS customer_city, fams0401.state_cd AS customer_state_code, fams0401.cus_ph AS customer_phone, fams0401.cus_area AS customer_area, fams0401.cus_mob AS customer_mobile,
                        IIF(fams0401.bl_typ1='Debit', fams0401.bl_amt1 * -1, fams0401.bl_amt1) AS customer_balance,
                       000000000.00 AS amount_credit_opening, 000000000.00 AS amount_debit_opening, 000000000.00 AS amount_credit_crn, 000000000.00 AS amount_debit_crn, 000000000.00 AS amount_credit_adjust, 000000000.00 AS amount_debit_adjust, fatr0101.net_amt1 AS amount_credit, 000000000.00 AS amount_debit,
                        fatr0101.net_amt1 AS receipt_amount
                       FROM fatr0101, fams0401, fams1801 WHERE fatr0101.cus_cd = fams0401.cus_cd AND fatr0101.rep_cd = fams1801.rep_cd AND fatr0101.inv_tp = 'CASH' AND ((fatr0101.inv_no LIKE 'T%') OR (fatr0101.inv_no LIKE 'S%') OR (fatr0101.inv_no LIKE 'R%') OR (fatr0101.inv_no LIKE '*T%') OR (fatr0101.inv_no LIKE '*S%') OR (fatr0101.inv_no LIKE '*R%'))) AS receipt_table ";

        // QUERY TO GET RECEIPT REPORT WITH ESTIMATE BILLS
        private string _receiptWithEstimateQuery = @" (SELECT 'CREDIT' AS bill_type, fatr0105.pay_dt AS receipt_date,
                        fatr0105.cus_cd AS customer_code, fatr0105.inv_dt AS bill_date, fatr0105.inv_no AS bill_no,
                        fatr0105.recd_tp AS receipt_type, fatr0105.part_dis AS particular, fatr0105.acc_nm AS bank_name, fatr0105.rep_cd AS representative_code, fatr0105.agn_nm AS representative_name,
                        fams0401.cus_nm AS customer_name, fams0401.cus_gstin AS customer_gstin, fams0401.cus_pan AS customer_pan, fams0401.dl_no AS dl_no1, fams0401.dl_no1 AS dl_no2, fams0401.cus_add1 AS customer_address1, fams0401.cus_add2 AS customer_address2, 
                        fams0401.cus_city AS customer_city, fams0401.state_cd AS customer_state_code, fams0401.cus_ph AS customer_phone, fams0401.cus_area AS customer_area, fams0401.cus_mob AS customer_mobile,
                        IIF(fams0401.bl_typ1='Debit', fams0401.bl_amt1 * -1, fams0401.bl_amt1) AS customer_balance,
                        IIF(recd_tp='OPEN', amt_cr, 0000000.00) AS amount_credit_opening, IIF(recd_tp='OPEN', amt_dr, 0000000.00) AS amount_debit_opening,
                        IIF(recd_tp='CR_N', amt_cr, 0000000.00) AS amount_credit_crn, IIF(recd_tp='CR_N', amt_dr, 0000000.00) AS amount_debit_crn,
                        IIF(recd_tp='ADJU', amt_cr, 0000000.00) AS amount_credit_adjust, IIF(recd_tp='ADJU', amt_dr, 0000000.00) AS amount_debit_adjust,
                        IIF(recd_tp='CASH' OR recd_tp='CHEQ', amt_cr, 0000000.00) AS amount_credit, IIF(recd_tp='CASH' OR recd_tp='CHEQ', amt_dr, 0000000.00) AS amount_debit,
                        IIF(recd_tp='OPEN', 0000000000.00, fatr0105.amt_cr-fatr0105.amt_dr) AS receipt_amount
                        FROM fatr0105, fams0401 WHERE fatr0105.cus_cd = fams0401.cus_cd 
                       UNION ALL 
                       SELECT fatr0101.inv_tp AS bill_type, fatr0101.inv_dt AS receipt_date,
                       fatr0101.cus_cd AS customer_code, fatr0101.inv_dt AS bill_date, fatr0101.inv_no AS bill_no, 'CASH' AS receipt_type, '' AS particular, '' AS bank_name, fatr0101.rep_cd AS representative_code, fams1801.rep_nm AS representative_name,
                        fams0401.cus_nm AS customer_name, fams0401.cus_gstin AS customer_gstin, fams0401.cus_pan AS customer_pan, fams0401.dl_no AS dl_no1, fams0401.dl_no1 AS dl_no2, fams0401.cus_add1 AS customer_address1, fams0401.cus_add2 AS customer_address2, 
                        fams0401.cus_city AS customer_city, fams0401.state_cd AS customer_state_code, fams0401.cus_ph AS customer_phone, fams0401.cus_area AS customer_area, fams0401.cus_mob AS customer_mobile,
                        IIF(fams0401.bl_typ1='Debit', fams0401.bl_amt1 * -1, fams0401.bl_amt1) AS customer_balance,
                       000000000.00 AS amount_credit_opening, 000000000.00 AS amount_debit_opening, 000000000.00 AS amount_credit_crn, 000000000.00 AS amount_debit_crn, 000000000.00 AS amount_credit_adjust, 000000000.00 AS amount_debit_adjust, fatr0101.net_amt1 AS amount_credit, 000000000.00 AS amount_debit,
                        fatr0101.net_amt1 AS receipt_amount
                       FROM fatr0101, fams0401, fams1801 WHERE fatr0101.cus_cd = fams0401.cus_cd AND fatr0101.rep_cd = fams1801.rep_cd AND fatr0101.inv_tp = 'CASH') AS receipt_table ";


        // QUERY FOR PAYMENT
        private string _paymentQuery = @" (SELECT 'CREDIT' AS bill_type, fatr0405.pay_dt AS payment_date, 
                        fatr0405.sup_cd AS supplier_code, fatr0405.recd_dt AS receive_date, fatr0405.rec_no AS receive_no, fatr0405.bill_no AS bill_no,
                        fatr0405.recd_tp AS payment_type, fatr0405.part_dis AS particular, fatr0405.acc_nm AS bank_name,
                        fams0601.sup_nm AS supplier_name, fams0601.sup_gstin AS supplier_gstin, fams0601.sup_pan AS supplier_pan, fams0601.dl_no AS dl_no1, fams0601.dl_no1 AS dl_no2, fams0601.sup_add1 AS supplier_address1, fams0601.sup_add2 AS supplier_address2, 
                        fams0601.sup_city AS supplier_city, fams0601.state_cd AS supplier_state_code, fams0601.sup_ph AS supplier_phone, fams0601.sup_area AS supplier_area,
                        IIF(fams0601.bl_typ1='Debit', fams0601.bl_amt1 * -1, fams0601.bl_amt1) AS supplier_balance,
                        IIF(recd_tp='OPEN', amt_cr, 0000000.00) AS amount_credit_opening, IIF(recd_tp='OPEN', amt_dr, 0000000.00) AS amount_debit_opening, 
                        IIF(recd_tp='DR_N', amt_cr, 0000000.00) AS amount_credit_drn, IIF(recd_tp='DR_N', amt_dr, 0000000.00) AS amount_debit_drn,
                        IIF(recd_tp='ADJU', amt_cr, 0000000.00) AS amount_credit_adjust, IIF(recd_tp='ADJU', amt_dr, 0000000.00) AS amount_debit_adjust,
                        IIF(recd_tp='CASH' OR recd_tp='CHEQ', amt_cr, 0000000.00) AS amount_credit, IIF(recd_tp='CASH' OR recd_tp='CHEQ', amt_dr, 0000000.00) AS amount_debit,
                        IIF(recd_tp='OPEN', 0000000000.00, fatr0405.amt_dr-fatr0405.amt_cr) AS payment_amount
                        FROM fatr0405, fams0601
                       WHERE fatr0405.sup_cd = fams0601.sup_cd 
                        AND ((TRIM(fatr0405.rec_no)='') OR (fatr0405.rec_no LIKE 'T%') OR (fatr0405.rec_no LIKE 'R%') OR (fatr0405.rec_no LIKE '*T%') OR (fatr0405.rec_no LIKE '*R%'))
                        UNION ALL
                       SELECT fatr0401.inv_tp AS bill_type, fatr0401.bill_dt AS payment_date, fatr0401.sup_cd AS supplier_code,
                        fatr0401.recd_dt AS receive_date, fatr0401.rec_no AS receive_no, fatr0401.bill_no AS bill_no, 'CASH' AS payment_type, '' AS particular, '' AS bank_name,
                       fams0601.sup_nm AS supplier_name, fams0601.sup_gstin AS supplier_gstin, fams0601.sup_pan AS supplier_pan, fams0601.dl_no AS dl_no1, fams0601.dl_no1 AS dl_no2, fams0601.sup_add1 AS supplier_address1, fams0601.sup_add2 AS supplier_address2, 
                       fams0601.sup_city AS supplier_city, fams0601.state_cd AS supplier_state_code, fams0601.sup_ph AS supplier_phone, fams0601.sup_area AS supplier_area,
                       IIF(fams0601.bl_typ1='Debit', fams0601.bl_amt1 * -1, fams0601.bl_amt1) AS supplier_balance,
                       000000000.00 AS amount_credit_opening, 000000000.00 AS amount_debit_opening, 000000000.00 AS amount_credit_drn, 000000000.00 AS amount_debit_drn, 000000000.00 AS amount_credit_adjust, 000000000.00 AS amount_debit_adjust, 000000000.00 AS amount_credit, fatr0401.net_amt1 AS amount_debit,
                       fatr0401.net_amt1 AS payment_amount
                       FROM fatr0401, fams0601
                       WHERE fatr0401.sup_cd = fams0601.sup_cd AND fatr0401.inv_tp = 'CASH' AND ((fatr0401.rec_no LIKE 'T%') OR (fatr0401.rec_no LIKE 'R%') OR (fatr0401.rec_no LIKE '*T%') OR (fatr0401.rec_no LIKE '*R%'))) AS payment_table ";

        // QUERY FOR PAYMENT WITH ESTIMATE BILLS
        private string _paymentWithEstimateQuery = @" (SELECT 'CREDIT' AS bill_type, fatr0405.pay_dt AS payment_date, 
                        fatr0405.sup_cd AS supplier_code, fatr0405.recd_dt AS receive_date, fatr0405.rec_no AS receive_no, fatr0405.bill_no AS bill_no,
                        fatr0405.recd_tp AS payment_type, fatr0405.part_dis AS particular, fatr0405.acc_nm AS bank_name,
                        fams0601.sup_nm AS supplier_name, fams0601.sup_gstin AS supplier_gstin, fams0601.sup_pan AS supplier_pan, fams0601.dl_no AS dl_no1, fams0601.dl_no1 AS dl_no2, fams0601.sup_add1 AS supplier_address1, fams0601.sup_add2 AS supplier_address2, 
                        fams0601.sup_city AS supplier_city, fams0601.state_cd AS supplier_state_code, fams0601.sup_ph AS supplier_phone, fams0601.sup_area AS supplier_area, 
                        IIF(fams0601.bl_typ1='Debit', fams0601.bl_amt1 * -1, fams0601.bl_amt1) AS supplier_balance,
                        IIF(recd_tp='OPEN', amt_cr, 0000000.00) AS amount_credit_opening, IIF(recd_tp='OPEN', amt_dr, 0000000.00) AS amount_debit_opening, 
                        IIF(recd_tp='DR_N', amt_cr, 0000000.00) AS amount_credit_drn, IIF(recd_tp='DR_N', amt_dr, 0000000.00) AS amount_debit_drn,
                        IIF(recd_tp='ADJU', amt_cr, 0000000.00) AS amount_credit_adjust, IIF(recd_tp='ADJU', amt_dr, 0000000.00) AS amount_debit_adjust,
                        IIF(recd_tp='CASH' OR recd_tp='CHEQ', amt_cr, 0000000.00) AS amount_credit, IIF(recd_tp='CASH' OR recd_tp='CHEQ', amt_dr, 0000000.00) AS amount_debit,
                        IIF(recd_tp='OPEN', 0000000000.00, fatr0405.amt_dr-fatr0405.amt_cr) AS payment_amount
                        FROM fatr0405, fams0601
                       WHERE fatr0405.sup_cd = fams0601.sup_cd 
                        UNION ALL 
                       SELECT fatr0401.inv_tp AS bill_type, fatr0401.bill_dt AS payment_date, fatr0401.sup_cd AS supplier_code,
                        fatr0401.recd_dt AS receive_date, fatr0401.rec_no AS receive_no, fatr0401.bill_no AS bill_no, 'CASH' AS payment_type, '' AS particular, '' AS bank_name,
                       fams0601.sup_nm AS supplier_name, fams0601.sup_gstin AS supplier_gstin, fams0601.sup_pan AS supplier_pan, fams0601.dl_no AS dl_no1, fams0601.dl_no1 AS dl_no2, fams0601.sup_add1 AS supplier_address1, fams0601.sup_add2 AS supplier_address2, 
                       fams0601.sup_city AS supplier_city, fams0601.state_cd AS supplier_state_code, fams0601.sup_ph AS supplier_phone, fams0601.sup_area AS supplier_area, 
                       IIF(fams0601.bl_typ1='Debit', fams0601.bl_amt1 * -1, fams0601.bl_amt1) AS supplier_balance,
                       000000000.00 AS amount_credit_opening, 000000000.00 AS amount_debit_opening, 000000000.00 AS amount_credit_drn, 000000000.00 AS amount_debit_drn, 000000000.00 AS amount_credit_adjust, 000000000.00 AS amount_debit_adjust, 000000000.00 AS amount_credit, fatr0401.net_amt1 AS amount_debit,
                       fatr0401.net_amt1 AS payment_amount
                       FROM fatr0401, fams0601
                       WHERE 
                       fatr0401.sup_cd = fams0601.sup_cd AND fatr0401.inv_tp = 'CASH') AS payment_table ";

        // QUERY TO GET PARTY SALE AND PURCHASE REPORT TABLE
        private string _partySalePurchaseQuery = @" (SELECT 'SALE ' AS txn_type, fams0401.cus_nm1 AS party_nm1,
                        fatr0101.tax_cd AS tax_code, fatr0101.inv_tp AS bill_type, fatr0101.inv_no AS receive_no, fatr0101.inv_no AS bill_no, fatr0101.inv_dt AS receive_date, fatr0101.inv_dt AS bill_date, 
                        fatr0102.rate AS rate, 
                        ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_p * -1), fatr0102.qty_p), 4) AS qty, 
                        ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_fre * -1), fatr0102.qty_fre), 4) AS qty_free, 
                        fatr0102.deal AS qty_deal, 
                        ROUND(IIF(fatr0102.goods_tp='R', ((fatr0102.qty_p+fatr0102.qty_fre) * -1), (fatr0102.qty_p+fatr0102.qty_fre)), 4) AS qty_total, 
                        fatr0102.tot_amt AS gross_amt, 
                        fatr0102.dis_per AS discount_rate, 
                        fatr0102.tot_dis AS discount_amt, 
                        fatr0102.sche_per AS scheme_rate, 
                        fatr0102.tot_sche AS scheme_amt,
                        fatr0102.sdis_per AS discount_special_rate, fatr0102.tot_dis1 AS discount_special_amt,
                        fatr0102.tot_dis + fatr0102.tot_sche + fatr0102.tot_dis1 AS discount_total,  
                        fatr0102.sale_amt AS taxable_amt, 
                        fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, 
                        IIF(fatr0101.tax_cd <> 'S', fatr0102.tot_hc, 000000000.00) AS igst_amt, 
                        IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 000000000.00) AS sgst_amt, 
                        IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 000000000.00) AS cgst_amt, 
                        (fatr0102.tot_hc +fatr0102.tot_hc2) AS gst_amt,
                        fatr0102.cess_per AS cess_rate, fatr0102.tot_cess AS cess_amt, 
                        fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 +fatr0102.tot_cess AS net_amt,  
                        fatr0101.net_amt1 AS bill_amt,
                        fatr0102.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr0102.batch_no AS batch_no, fatr0102.mrp, fatr0102.exp_dt AS expiry,
                        fams0301.gstitem_cd AS item_gst_type, fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fatr0101.cus_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, 
                        fams0401.state_cd AS party_state_code, fams2101.state_nm AS party_state, fams0401.cus_ph AS party_phone
                        FROM fatr0102, fams0301, fatr0101, fams0401, fams2101, fams0501, fams1801, fams1802
                        WHERE fatr0102.item_cd = fams0301.item_cd 
                        AND fatr0102.inv_no = fatr0101.inv_no 
                        AND fatr0101.cus_cd = fams0401.cus_cd 
                        AND fams0401.state_cd = fams2101.state_cd 
                        AND fams0301.com_cd = fams0501.com_cd 
                        AND fatr0101.rep_cd = fams1801.rep_cd 
                        AND fams1801.asr_cd = fams1802.asr_cd
                        AND TRIM(fams0401.cus_nm1) != ''
                        AND ((fatr0101.inv_no LIKE 'T%') OR (fatr0101.inv_no LIKE 'S%') OR (fatr0101.inv_no LIKE 'R%'))
                        UNION ALL 
                        SELECT 'PURCH' AS txn_type, fams0601.sup_nm1 AS party_nm1, 
                        fatr0401.tax_cd AS tax_code, fatr0401.inv_tp AS bill_type, fatr0401.rec_no AS receive_no, fatr0401.bill_no, fatr0401.recd_dt AS receive_date, fatr0401.bill_dt AS bill_date, 
                        fatr0402.purc_rt * -1.00 AS rate, ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_p * - 1), fatr0402.qty_p), 4) * -1.00 AS qty, 
                        ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_fre * - 1), fatr0402.qty_fre), 4) * -1.00 AS qty_free, fatr0402.deal AS qty_deal, 
                        ROUND(IIF(fatr0402.goods_tp = 'R', ((fatr0402.qty_p + fatr0402.qty_fre) * - 1), (fatr0402.qty_p + fatr0402.qty_fre)), 4) * -1.00 AS qty_total, 
                        fatr0402.tot_amt * -1.00 AS gross_amt, fatr0402.purc_dis AS discount_rate, fatr0402.tot_dis * -1.00 AS discount_amt, fatr0402.sche_per AS scheme_rate, 
                        fatr0402.tot_sche * -1.00 AS scheme_amt,
                        0.00 AS discount_special_rate, 0.00 AS discount_special_amt,
                        (fatr0402.tot_dis + fatr0402.tot_sche) * -1.00 AS discount_total,  
                        fatr0402.purc_amt * -1.00 AS taxable_amt, fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, 
                        IIF(fatr0401.tax_cd <> 'S', fatr0402.tot_hc, 000000000.00) * -1.00 AS igst_amt, IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 000000000.00) * -1.00 AS sgst_amt, 
                        IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 000000000.00) * -1.00 AS cgst_amt, (fatr0402.tot_hc + fatr0402.tot_hc2 ) * -1.00 AS gst_amt, fatr0402.cess_per AS cess_rate, 
                        fatr0402.tot_cess * -1.00 AS cess_amt, (fatr0402.purc_amt + fatr0402.tot_hc + fatr0402.tot_hc2 + fatr0402.tot_cess) * -1.00 AS net_amt, 
                        fatr0401.net_amt1 * -1.00 AS bill_amt,
                        fatr0402.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name,  fams0301.unit AS item_unit, fatr0402.batch_no, fatr0402.mrp, fatr0402.exp_dt AS expiry,
                        fams0301.gstitem_cd AS item_gst_type, fams0301.com_cd AS company_code, fams0501.com_nm AS company_name,
                        fatr0401.sup_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, 
                        fams0601.state_cd AS party_state_code, fams2101.state_nm AS party_state, fams0601.sup_ph AS party_phone
                        FROM fatr0402, fatr0401, fams0601, fams0301, fams0501, fams2101
                        WHERE fatr0402.trn_id + fatr0402.rec_no = fatr0401.trn_id + fatr0401.rec_no 
                        AND fatr0401.sup_cd = fams0601.sup_cd
                        AND fatr0402.item_cd = fams0301.item_cd
                        AND fams0301.com_cd = fams0501.com_cd
                        AND fams0601.state_cd = fams2101.state_cd
                        AND (fatr0401.trn_id = '07') AND TRIM(fams0601.sup_nm1) != ''
                           AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%')) AS sale_purchase_table";

        // QUERY TO GET PARTY SALE AND PURCHASE REPORT TABLE WITH ESTIMATE BILLS
        private string _partySalePurchaseWithEstimateQuery = @" (SELECT 'SALE ' AS txn_type, fams0401.cus_nm1 AS party_nm1,
                        fatr0101.tax_cd AS tax_code, fatr0101.inv_tp AS bill_type, fatr0101.inv_no AS receive_no, fatr0101.inv_no AS bill_no, fatr0101.inv_dt AS receive_date, fatr0101.inv_dt AS bill_date, 
                        fatr0102.rate AS rate, 
                        ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_p * -1), fatr0102.qty_p), 4) AS qty, 
                        ROUND(IIF(fatr0102.goods_tp='R', (fatr0102.qty_fre * -1), fatr0102.qty_fre), 4) AS qty_free, 
                        fatr0102.deal AS qty_deal, 
                        ROUND(IIF(fatr0102.goods_tp='R', ((fatr0102.qty_p+fatr0102.qty_fre) * -1), (fatr0102.qty_p+fatr0102.qty_fre)), 4) AS qty_total, 
                        fatr0102.tot_amt AS gross_amt, 
                        fatr0102.dis_per AS discount_rate, 
                        fatr0102.tot_dis AS discount_amt, 
                        fatr0102.sche_per AS scheme_rate, 
                        fatr0102.tot_sche AS scheme_amt,
                        fatr0102.sdis_per AS discount_special_rate, fatr0102.tot_dis1 AS discount_special_amt,
                        fatr0102.tot_dis + fatr0102.tot_sche + fatr0102.tot_dis1 AS discount_total,
                        fatr0102.sale_amt AS taxable_amt, 
                        fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, 
                        IIF(fatr0101.tax_cd <> 'S', fatr0102.tot_hc, 000000000.00) AS igst_amt, 
                        IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 000000000.00) AS sgst_amt, 
                        IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 000000000.00) AS cgst_amt, 
                        (fatr0102.tot_hc +fatr0102.tot_hc2) AS gst_amt,
                        fatr0102.cess_per AS cess_rate, fatr0102.tot_cess AS cess_amt, 
                        fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 +fatr0102.tot_cess AS net_amt, 
                        fatr0101.net_amt1 AS bill_amt,
                        fatr0102.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name, fams0301.unit AS item_unit, fatr0102.batch_no AS batch_no, fatr0102.mrp, fatr0102.exp_dt AS expiry,
                        fams0301.gstitem_cd AS item_gst_type, fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, 
                        fatr0101.cus_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, 
                        fams0401.state_cd AS party_state_code, fams2101.state_nm AS party_state, fams0401.cus_ph AS party_phone 
                        FROM fatr0102, fams0301, fatr0101, fams0401, fams2101, fams0501, fams1801, fams1802
                        WHERE fatr0102.item_cd = fams0301.item_cd 
                        AND fatr0102.inv_no = fatr0101.inv_no 
                        AND fatr0101.cus_cd = fams0401.cus_cd 
                        AND fams0401.state_cd = fams2101.state_cd 
                        AND fams0301.com_cd = fams0501.com_cd 
                        AND fatr0101.rep_cd = fams1801.rep_cd 
                        AND fams1801.asr_cd = fams1802.asr_cd
                        AND TRIM(fams0401.cus_nm1) != ''
                        UNION ALL 
                        SELECT 'PURCH' AS txn_type, fams0601.sup_nm1 AS party_nm1, 
                        fatr0401.tax_cd AS tax_code, fatr0401.inv_tp AS bill_type, fatr0401.rec_no AS receive_no, fatr0401.bill_no, fatr0401.recd_dt AS receive_date, fatr0401.bill_dt AS bill_date, 
                        fatr0402.purc_rt * -1.00 AS rate, ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_p * - 1), fatr0402.qty_p), 4) * -1.00 AS qty, 
                        ROUND(IIF(fatr0402.goods_tp = 'R', (fatr0402.qty_fre * - 1), fatr0402.qty_fre), 4) * -1.00 AS qty_free, fatr0402.deal AS qty_deal, 
                        ROUND(IIF(fatr0402.goods_tp = 'R', ((fatr0402.qty_p + fatr0402.qty_fre) * - 1), (fatr0402.qty_p + fatr0402.qty_fre)), 4) * -1.00 AS qty_total, 
                        fatr0402.tot_amt * -1.00 AS gross_amt, fatr0402.purc_dis AS discount_rate, fatr0402.tot_dis * -1.00 AS discount_amt, fatr0402.sche_per AS scheme_rate, 
                        fatr0402.tot_sche * -1.00 AS scheme_amt,
                        0.00 AS discount_special_rate, 0.00 AS discount_special_amt,
                        (fatr0402.tot_dis + fatr0402.tot_sche) * -1.00 AS discount_total, 
                        fatr0402.purc_amt * -1.00 AS taxable_amt, fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, 
                        IIF(fatr0401.tax_cd <> 'S', fatr0402.tot_hc, 000000000.00) * -1.00 AS igst_amt, IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 000000000.00) * -1.00 AS sgst_amt, 
                        IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 000000000.00) * -1.00 AS cgst_amt, (fatr0402.tot_hc + fatr0402.tot_hc2 ) * -1.00 AS gst_amt, fatr0402.cess_per AS cess_rate, 
                        fatr0402.tot_cess * -1.00 AS cess_amt, (fatr0402.purc_amt + fatr0402.tot_hc + fatr0402.tot_hc2 + fatr0402.tot_cess) * -1.00 AS net_amt, 
                        fatr0401.net_amt1 * -1.00 AS bill_amt,
                        fatr0402.item_cd AS item_code, fams0301.hsn_cd AS hsn_code, fams0301.item_nm AS item_name,  fams0301.unit AS item_unit, fatr0402.batch_no, fatr0402.mrp, fatr0402.exp_dt AS expiry,
                        fams0301.gstitem_cd AS item_gst_type, fams0301.com_cd AS company_code, fams0501.com_nm AS company_name,
                        fatr0401.sup_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, 
                        fams0601.state_cd AS party_state_code, fams2101.state_nm AS party_state, fams0601.sup_ph AS party_phone
                        FROM fatr0402, fatr0401, fams0601, fams0301, fams0501, fams2101
                        WHERE fatr0402.trn_id + fatr0402.rec_no = fatr0401.trn_id + fatr0401.rec_no 
                        AND fatr0401.sup_cd = fams0601.sup_cd
                        AND fatr0402.item_cd = fams0301.item_cd
                        AND fams0301.com_cd = fams0501.com_cd
                        AND fams0601.state_cd = fams2101.state_cd
                        AND (fatr0401.trn_id = '07') AND TRIM(fams0601.sup_nm1) != '') AS sale_purchase_table";

        // QUERY TO GET PARTY STATEMENET REPORT
        private string _partyStatementQuery = @" (SELECT 'SALE       ' AS txn_type, fams0401.cus_nm1 AS party_nm1, fatr0101.inv_tp AS doc_type, fatr0101.inv_no AS doc_no, fatr0101.inv_dt AS doc_date,
                        IIF(fatr0101.inv_tp='CASH', fatr0101.net_amt1, 000000000.00) AS cr_amt, fatr0101.net_amt1 AS dr_amt, 
                           	IIF(fatr0101.inv_tp='CASH', 000000000.00, fatr0101.net_amt1) AS net_amt,
                        'C_' + fatr0101.cus_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, 
                        fams0401.state_cd AS party_state_code, fams0401.cus_ph AS party_phone, 000000000.00 AS closing_balance, 3 AS order_by
                        FROM fatr0101, fams0401 WHERE fatr0101.cus_cd = fams0401.cus_cd AND TRIM(fams0401.cus_nm1) != ''
                        AND ((fatr0101.inv_no LIKE 'T%') OR (fatr0101.inv_no LIKE 'S%') OR (fatr0101.inv_no LIKE 'R%'))
                       UNION ALL 
                       SELECT 'PURCHASE   ' AS txn_type, fams0601.sup_nm1 AS party_nm1, fatr0401.inv_tp AS doc_type, fatr0401.bill_no AS doc_no, fatr0401.recd_dt AS doc_date,
                       fatr0401.net_amt1 AS cr_amt, IIF(fatr0401.inv_tp='CASH', fatr0401.net_amt1, 000000000.00) AS dr_amt,
                        IIF(fatr0401.inv_tp='CASH', 000000000.00, fatr0401.net_amt1 * -1.00) AS net_amt,
                       'S_' + fatr0401.sup_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, 
                       fams0601.state_cd AS party_state_code, fams0601.sup_ph AS party_phone, 000000000.00 AS closing_balance, 1 AS order_by
                       FROM fatr0401, fams0601 WHERE fatr0401.sup_cd = fams0601.sup_cd AND (fatr0401.trn_id = '07') AND TRIM(fams0601.sup_nm1) != '' AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%')
                           UNION ALL
                      SELECT 'CREDIT NOTE' AS txn_type, fams0401.cus_nm1 AS party_nm1, 'CREDIT' AS doc_type, fatr1501.acc_no AS doc_no, fatr1501.acc_dt AS doc_date, fatr1501.net_amt1 AS cr_amt, 000000000.00 AS dr_amt, fatr1501.net_amt1 * -1.00 AS net_amt,
                      'C_' + fatr1501.acc_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, fams0401.state_cd AS party_state_code, fams0401.cus_ph AS party_phone, 000000000.00 AS closing_balance, 5 AS order_by
                      FROM fatr1501, fams0401 WHERE fatr1501.acc_cd = fams0401.cus_cd AND (fatr1501.bill_tp = 'T') AND (fatr1501.note_tp = 'Goods') AND (LEFT(fatr1501.acc_no, 1) = 'C') AND (fatr1501.acc_tp = 'CUST') AND (`TRIM`(fams0401.cus_gstin) <> '')
                        UNION ALL
                        SELECT 'DEBIT NOTE' AS txn_type, fams0401.cus_nm1 AS party_nm1, 'DEBIT' AS doc_type, fatr1501.acc_no AS doc_no, fatr1501.acc_dt AS doc_date, 000000000.00 AS cr_amt,  fatr1501.net_amt1 AS dr_amt, fatr1501.net_amt1 AS net_amt,
                      'C_' + fatr1501.acc_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, fams0401.state_cd AS party_state_code, fams0401.cus_ph AS party_phone, 000000000.00 AS closing_balance, 6 AS order_by
                      FROM fatr1501, fams0401 WHERE fatr1501.acc_cd = fams0401.cus_cd AND (fatr1501.bill_tp = 'T') AND (fatr1501.note_tp = 'Goods') AND (LEFT(fatr1501.acc_no, 1) = 'D') AND (fatr1501.acc_tp = 'CUST') AND (`TRIM`(fams0401.cus_gstin) <> '')
                    UNION ALL
                      SELECT 'DEBIT NOTE' AS txn_type, fams0601.sup_nm1 AS party_nm1, 'DEBIT' AS doc_type, fatr1501.acc_no AS doc_no, fatr1501.acc_dt AS doc_date,  000000000.00 AS cr_amt, fatr1501.net_amt1 AS dr_amt, fatr1501.net_amt1 AS net_amt,
                      'S_' + fatr1501.acc_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, fams0601.state_cd AS party_state_code, fams0601.sup_ph AS party_phone, 000000000.00 AS closing_balance, 6 AS order_by
                      FROM fatr1501, fams0601 WHERE fatr1501.acc_cd = fams0601.sup_cd AND (fatr1501.bill_tp = 'T') AND (fatr1501.note_tp = 'Goods') AND (LEFT(fatr1501.acc_no, 1) = 'D') AND (fatr1501.acc_tp = 'SUPP') AND (`TRIM`(fams0601.sup_gstin) <> '')
                           UNION ALL  
                      SELECT 'CREDIT NOTE' AS txn_type, fams0601.sup_nm1 AS party_nm1, 'CREDIT' AS doc_type, fatr1501.acc_no AS doc_no, fatr1501.acc_dt AS doc_date, fatr1501.net_amt1 AS cr_amt, 000000000.00 AS dr_amt, fatr1501.net_amt1 * -1.00 AS net_amt,
                      'S_' + fatr1501.acc_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, fams0601.state_cd AS party_state_code, fams0601.sup_ph AS party_phone, 000000000.00 AS closing_balance, 5 AS order_by
                      FROM fatr1501, fams0601 WHERE fatr1501.acc_cd = fams0601.sup_cd AND (fatr1501.bill_tp = 'T') AND (fatr1501.note_tp = 'Goods') AND (LEFT(fatr1501.acc_no, 1) = 'C') AND (fatr1501.acc_tp = 'SUPP') AND (`TRIM`(fams0601.sup_gstin) <> '')
                      UNION ALL
                      SELECT 'RECEIPT    ' AS txn_type, fams0401.cus_nm1 AS party_nm1, 'CREDIT' AS doc_type, fatr0105.recd_tp + ' ' + fatr0105.part_dis AS doc_no, fatr0105.pay_dt AS doc_date,
                      (fatr0105.amt_cr-fatr0105.amt_dr) AS cr_amt, 000000000.00 AS dr_amt, (fatr0105.amt_cr-fatr0105.amt_dr) * -1.00 AS net_amt,
                      'C_' + fatr0105.cus_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, fams0401.state_cd AS party_state_code, fams0401.cus_ph AS party_phone, 000000000.00 AS closing_balance, 4 AS order_by
                      FROM fatr0105, fams0401 WHERE fatr0105.cus_cd = fams0401.cus_cd 
						AND fatr0105.recd_tp!='OPEN' AND fatr0105.recd_tp!='CR_N' AND fatr0105.recd_tp!='DR_N'
						AND ((TRIM(fatr0105.inv_no)='') OR (fatr0105.inv_no LIKE 'T%') OR (fatr0105.inv_no LIKE 'S%') OR (fatr0105.inv_no LIKE 'R%') OR (fatr0105.inv_no LIKE '*T%') OR (fatr0105.inv_no LIKE '*S%') OR (fatr0105.inv_no LIKE '*R%'))
                    UNION ALL
                      SELECT 'PAYMENT    ' AS txn_type, fams0601.sup_nm1 AS party_nm1, 'CREDIT' AS doc_type, fatr0405.recd_tp + ' ' + fatr0405.part_dis AS doc_no, fatr0405.pay_dt AS doc_date,
                       000000000.00 AS cr_amt, (fatr0405.amt_dr-fatr0405.amt_cr) AS dr_amt, (fatr0405.amt_dr-fatr0405.amt_cr) AS net_amt,
                      'S_' + fatr0405.sup_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, fams0601.state_cd AS party_state_code, fams0601.sup_ph AS party_phone, 000000000.00 AS closing_balance, 2 AS order_by
                      FROM fatr0405, fams0601 WHERE fatr0405.sup_cd = fams0601.sup_cd 
						AND fatr0405.recd_tp!='OPEN' AND fatr0405.recd_tp!='CR_N' AND fatr0405.recd_tp!='DR_N'
						AND ((TRIM(fatr0405.rec_no)='') OR (fatr0405.rec_no LIKE 'T%') OR (fatr0405.rec_no LIKE 'R%') OR (fatr0405.rec_no LIKE '*T%') OR (fatr0405.rec_no LIKE '*R%'))
                   ) AS party_statement ";

        // QUERY TO GET PARTY STATEMENET REPORT WITH ESTIMATE BILLS
        private string _partyStatementWithEstimateQuery = @" (SELECT 'SALE       ' AS txn_type, fams0401.cus_nm1 AS party_nm1, fatr0101.inv_tp AS doc_type, fatr0101.inv_no AS doc_no, fatr0101.inv_dt AS doc_date,
                        IIF(fatr0101.inv_tp='CASH', fatr0101.net_amt1, 000000000.00) AS cr_amt, fatr0101.net_amt1 AS dr_amt, 
                           	IIF(fatr0101.inv_tp='CASH', 000000000.00, fatr0101.net_amt1) AS net_amt,
                        'C_' + fatr0101.cus_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, 
                        fams0401.state_cd AS party_state_code, fams0401.cus_ph AS party_phone, 000000000.00 AS closing_balance, 3 AS order_by
                        FROM fatr0101, fams0401 WHERE fatr0101.cus_cd = fams0401.cus_cd AND TRIM(fams0401.cus_nm1) != ''
                       UNION ALL 
                       SELECT 'PURCHASE   ' AS txn_type, fams0601.sup_nm1 AS party_nm1, fatr0401.inv_tp AS doc_type, fatr0401.bill_no AS doc_no, fatr0401.recd_dt AS doc_date,
                       fatr0401.net_amt1 AS cr_amt, IIF(fatr0401.inv_tp='CASH', fatr0401.net_amt1, 000000000.00) AS dr_amt,
                       IIF(fatr0401.inv_tp='CASH', 000000000.00, fatr0401.net_amt1 * -1.00) AS net_amt,
                       'S_' + fatr0401.sup_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, 
                       fams0601.state_cd AS party_state_code, fams0601.sup_ph AS party_phone, 000000000.00 AS closing_balance, 1 AS order_by
                       FROM fatr0401, fams0601 WHERE fatr0401.sup_cd = fams0601.sup_cd AND (fatr0401.trn_id = '07') AND TRIM(fams0601.sup_nm1) != ''
                           UNION ALL
                      SELECT 'CREDIT NOTE' AS txn_type, fams0401.cus_nm1 AS party_nm1, 'CREDIT' AS doc_type, fatr1501.acc_no AS doc_no, fatr1501.acc_dt AS doc_date, fatr1501.net_amt1 AS cr_amt, 000000000.00 AS dr_amt, fatr1501.net_amt1 * -1.00 AS net_amt,
                      'C_' + fatr1501.acc_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, fams0401.state_cd AS party_state_code, fams0401.cus_ph AS party_phone, 000000000.00 AS closing_balance, 5 AS order_by
                      FROM fatr1501, fams0401 WHERE fatr1501.acc_cd = fams0401.cus_cd AND (LEFT(fatr1501.acc_no, 1) = 'C') AND (fatr1501.acc_tp = 'CUST')
                        UNION ALL
                        SELECT 'DEBIT NOTE' AS txn_type, fams0401.cus_nm1 AS party_nm1, 'DEBIT' AS doc_type, fatr1501.acc_no AS doc_no, fatr1501.acc_dt AS doc_date, 000000000.00 AS cr_amt,  fatr1501.net_amt1 AS dr_amt, fatr1501.net_amt1 AS net_amt,
                      'C_' + fatr1501.acc_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, fams0401.state_cd AS party_state_code, fams0401.cus_ph AS party_phone, 000000000.00 AS closing_balance, 6 AS order_by
                      FROM fatr1501, fams0401 WHERE fatr1501.acc_cd = fams0401.cus_cd AND (LEFT(fatr1501.acc_no, 1) = 'D') AND (fatr1501.acc_tp = 'CUST')
                    UNION ALL
                      SELECT 'DEBIT NOTE' AS txn_type, fams0601.sup_nm1 AS party_nm1, 'DEBIT' AS doc_type, fatr1501.acc_no AS doc_no, fatr1501.acc_dt AS doc_date,  000000000.00 AS cr_amt, fatr1501.net_amt1 AS dr_amt, fatr1501.net_amt1 AS net_amt,
                      'S_' + fatr1501.acc_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, fams0601.state_cd AS party_state_code, fams0601.sup_ph AS party_phone, 000000000.00 AS closing_balance, 6 AS order_by
                      FROM fatr1501, fams0601 WHERE fatr1501.acc_cd = fams0601.sup_cd AND (LEFT(fatr1501.acc_no, 1) = 'D') AND (fatr1501.acc_tp = 'SUPP')
                           UNION ALL  
                      SELECT 'CREDIT NOTE' AS txn_type, fams0601.sup_nm1 AS party_nm1, 'CREDIT' AS doc_type, fatr1501.acc_no AS doc_no, fatr1501.acc_dt AS doc_date, fatr1501.net_amt1 AS cr_amt, 000000000.00 AS dr_amt, fatr1501.net_amt1 * -1.00 AS net_amt,
                      'S_' + fatr1501.acc_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, fams0601.state_cd AS party_state_code, fams0601.sup_ph AS party_phone, 000000000.00 AS closing_balance, 5 AS order_by
                      FROM fatr1501, fams0601 WHERE fatr1501.acc_cd = fams0601.sup_cd AND (LEFT(fatr1501.acc_no, 1) = 'C') AND (fatr1501.acc_tp = 'SUPP')
                      UNION ALL
                      SELECT 'RECEIPT    ' AS txn_type, fams0401.cus_nm1 AS party_nm1, 'CREDIT' AS doc_type, fatr0105.recd_tp + ' ' + fatr0105.part_dis AS doc_no, fatr0105.pay_dt AS doc_date,
                      (fatr0105.amt_cr-fatr0105.amt_dr) AS cr_amt, 000000000.00 AS dr_amt, (fatr0105.amt_cr-fatr0105.amt_dr) * -1.00 AS net_amt,
                      'C_' + fatr0105.cus_cd AS party_code, fams0401.cus_nm AS party_name, fams0401.cus_gstin AS party_gstin, fams0401.cus_add1 AS party_address1, fams0401.cus_add2 AS party_address2, fams0401.cus_city AS party_city, fams0401.state_cd AS party_state_code, fams0401.cus_ph AS party_phone, 000000000.00 AS closing_balance, 4 AS order_by
                      FROM fatr0105, fams0401 WHERE fatr0105.cus_cd = fams0401.cus_cd 
						AND fatr0105.recd_tp!='OPEN' AND fatr0105.recd_tp!='CR_N' AND fatr0105.recd_tp!='DR_N'
                    UNION ALL
                      SELECT 'PAYMENT    ' AS txn_type, fams0601.sup_nm1 AS party_nm1, 'CREDIT' AS doc_type, fatr0405.recd_tp + ' ' + fatr0405.part_dis AS doc_no, fatr0405.pay_dt AS doc_date,
                       000000000.00 AS cr_amt, (fatr0405.amt_dr-fatr0405.amt_cr) AS dr_amt, (fatr0405.amt_dr-fatr0405.amt_cr) AS net_amt,
                      'S_' + fatr0405.sup_cd AS party_code, fams0601.sup_nm AS party_name, fams0601.sup_gstin AS party_gstin, fams0601.sup_add1 AS party_address1, fams0601.sup_add2 AS party_address2, fams0601.sup_city AS party_city, fams0601.state_cd AS party_state_code, fams0601.sup_ph AS party_phone, 000000000.00 AS closing_balance, 2 AS order_by
                      FROM fatr0405, fams0601 WHERE fatr0405.sup_cd = fams0601.sup_cd 
						AND fatr0405.recd_tp!='OPEN' AND fatr0405.recd_tp!='CR_N' AND fatr0405.recd_tp!='DR_N'
                   ) AS party_statement ";

        // QUERY TO GET PARTY BALANCE TABLE
        private string _partyBalanceQuery = @"SELECT * FROM (SELECT 'C_' + cus_cd AS party_code, cus_nm1 AS party_nm1, IIF(bl_typ1='Debit', bl_amt1, bl_amt1 * -1) AS closing_balance FROM FAMS0401
                    UNION ALL 
                    SELECT 'S_' + sup_cd AS party_code, sup_nm1 AS party_nm1, IIF(bl_typ1='Debit', bl_amt1, bl_amt1*-1) AS closing_balance FROM FAMS0601 ) AS PARTY_BALANCE_DATATABLE ";
        #endregion
        /// <summary>
        /// Used when the caller passes the chosen columns and the grouping directly. The report
        /// type is taken from the static CustomReportConfig.Type at construction, so a later change
        /// to that value does not affect an open form.
        /// </summary>
        public CustomReportViewUI(string[] selectedCols, UserInputParameters userInputParameters, bool groupReport)
        {
            // Creates the designer controls first; DGVDoubleBuffered needs dataGridView1, which is
            // null until this call returns.
            InitializeComponent();
            // Set Double Buffered to DataGridView to make it flicker free when Resizing Columns
            DGVDoubleBuffered(dataGridView1, true);

            _selectColumns = selectedCols;
            _userInput = userInputParameters;
            _groupReport = groupReport;
            // The type is read once here and never reassigned, so every later dispatch and filter
            // choice uses this copy.
            _reportType = CustomReportConfig.Type;
        }
        /// <summary>
        /// Rebuilds a saved report definition from a DataRow that must carry rep_col1, rep_col2,
        /// rep_col3, grouped, rep_name and rep_type fields; a missing field throws out of the
        /// constructor.
        /// </summary>
        public CustomReportViewUI(DataRow customReports, UserInputParameters userInputParameters)
        {
            InitializeComponent();
            // Set Double Buffered to DataGridView to make it flicker free when Resizing Columns
            DGVDoubleBuffered(dataGridView1, true);

            _selectedReportInfo = customReports;
            _userInput = userInputParameters;
            // The column list is stored across three fields, each trimmed and then joined, so a
            // name cut at a field boundary is joined back together. Example: rep_col1
            // "bill_no|bill_da", rep_col2 "te|qty " and an empty rep_col3 give
            // "bill_no|bill_date|qty".
            string selectedCols = Convert.ToString(_selectedReportInfo["rep_col1"]).Trim() + Convert.ToString(_selectedReportInfo["rep_col2"]).Trim() + Convert.ToString(_selectedReportInfo["rep_col3"]).Trim();
            // Each "|"-separated piece becomes one alias, in stored order; with the example above
            // the aliases are bill_no, bill_date and qty.
            _selectColumns = selectedCols.Trim().Split('|');
            // Convert.ToBoolean accepts a stored bool or the strings "True" and "False" in any
            // case; other text throws a FormatException here.
            _groupReport = Convert.ToBoolean(_selectedReportInfo["grouped"]);
            // The trimmed name later appears in the heading after "Custom Report : " and at the
            // start of both Excel file names.
            _customReportName = Convert.ToString(_selectedReportInfo["rep_name"]).Trim();
            // Must equal one of the type strings tested in CustomReportViewUI_Shown for any report
            // to load.
            _reportType = Convert.ToString(_selectedReportInfo["rep_type"]).Trim();
        }
        #region CONTROL EVENTS
        // EVENT TO LOAD THE REPORT OF THE SELECTED TYPE
        private void CustomReportViewUI_Shown(object sender, EventArgs e)
        {
            //Display Custom Report
            if (!string.IsNullOrWhiteSpace(_customReportName))
                altavexHeadingBar1.HeadingText = "Custom Report : " + _customReportName;

            // The wait cursor stays on until SetDGVColumnProperties, the no-data path of the party
            // statement, or an error path resets it on the UI thread.
            this.Cursor = Cursors.WaitCursor;
            // The query runs on a thread-pool task so the form stays responsive. Because of that,
            // every report method reaches the grid and the cursor only through BeginInvoke or
            // Invoke. A _reportType that matches none of the strings below runs no report method.
            Task.Factory.StartNew(() =>
            {
                //GET REPORT BY REPORT TYPE
                if (_reportType == "SALE")
                    GetSaleReport();
                else if (_reportType == "PURCHASE")
                    GetPurchaseReport();
                else if (_reportType == "CREDITNOTECUST")
                    GetCreditNoteCustReport();
                else if (_reportType == "DEBITNOTESUPP")
                    GetDebitNoteSuppReport();
                else if (_reportType == "PRODUCT")
                    GetProductReport();
                else if (_reportType == "RECEIPT")
                    GetReceiptReport();
                else if (_reportType == "PAYMENT")
                    GetPaymentReport();
                else if (_reportType == "PARTYSALEPURCH")
                    GetPartySalePurchaseReport();
                else if (_reportType == "PARTYSTATEMENT")
                    GetPartyStatementReport();
            });
        }
        // EVENT TO PROCESS ESC KEY PRESS
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Only Escape is handled: it closes the form and returns true, so no control
                // receives the key. Every other key falls through to the base handler after the
                // switch.
                switch (keyData)
                {
                    case Keys.Escape:
                        Close();
                        return true;
                }
            }
            catch (Exception ee)
            {
                // An exception from Close is shown as text, and the key then still goes to the
                // base handler below.
                MessageBox.Show(ee.ToString());
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        // EVENT TO SAVE REPORT AS EXCEL FILE
        private void altavexButton1_Click(object sender, EventArgs e)
        {
            // The Save button exports whatever DataTable is bound to the grid. Before a report has
            // loaded the cast gives null, which fails inside ExportToExcel's try block after the
            // dialog and is shown as a message.
            ExportToExcel(dataGridView1.DataSource as DataTable, false);
        }
        // EVENT TO SEND REPORT BY MAIL
        private void altavexButton2_Click(object sender, EventArgs e)
        {
            // The E-Mail button writes the same sheet to a fixed Desktop path without a dialog and
            // then starts the mail program on it through StartEmailApp.
            ExportToExcel(dataGridView1.DataSource as DataTable, true);
        }

        #endregion
        #region MISCELLANEOUS METHODS
        // GET SALE REPORT
        private void GetSaleReport()
        {
            try
            {
                // Aliases treated as amounts. When grouping they are summed in the SQL, and they
                // are always summed into the totals row. Every test lower-cases the column name
                // before Contains, so an entry only matches while the constant itself is lower
                // case.
                string[] numCols = new string[]
                {
                    SaleReportColumnNames.qty,
                    SaleReportColumnNames.qty_free,
                    SaleReportColumnNames.qty_total,
                    SaleReportColumnNames.gross_amt,
                    SaleReportColumnNames.discount_amt,
                    SaleReportColumnNames.scheme_amt,
                    SaleReportColumnNames.taxable_amt,
                    SaleReportColumnNames.igst_amt,
                    SaleReportColumnNames.sgst_amt,
                    SaleReportColumnNames.cgst_amt,
                    SaleReportColumnNames.gst_amt,
                    SaleReportColumnNames.net_sale_amt,
                    SaleReportColumnNames.cess_amt,
                    SaleReportColumnNames.discount_special_amt,
                    SaleReportColumnNames.discount_total,
                    SaleReportColumnNames.profit_margin_amt,
                    SaleReportColumnNames.purchase_cost_total
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Builds the outer SELECT list. Grouped example: customer_name, qty and bill_date
                // give "customer_name, SUM(qty) AS qty, bill_date" and a GROUP BY of
                // customer_name, bill_date. Each customer and day then becomes one row with its
                // quantity totalled, and the alias keeps the column name qty.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        // Ungrouped, each chosen column is selected as it is, so every line of the
                        // derived table becomes one grid row.
                        columnList += ", " + col;
                    }
                }
                // GetFilterString clears and refills _filterValues, so it must run before the
                // values are bound below. Its markers appear in the WHERE text after the two date
                // markers, in the same order as its values.
                string filter = GetFilterString();
                // Example with only a state filter: " WHERE BILL_DATE BETWEEN ? AND ?  AND
                // (tax_code<>'C')". The test is on the bill_date alias of the derived table, and
                // BETWEEN includes both ends of the period.
                filterString = " WHERE BILL_DATE BETWEEN ? AND ? " + (string.IsNullOrWhiteSpace(filter) ? "" : " AND " + filter);
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    // Every entry was prefixed with ", ", so Substring(1) drops only the first
                    // comma. ", a, b" becomes " a, b", which is then padded with a space on each
                    // side.
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    // Same trimming for the group keys: ", a, b" becomes " GROUP BY  a, b". When
                    // nothing is grouped this stays empty and no GROUP BY is added.
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                // Each run opens its own connection through the VFPOLEDB provider on the firm's
                // data folder. The data adapter opens the closed connection for Fill and closes it
                // again, and the using block disposes it.
                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // The sale derived table keeps only bill numbers starting with T, S or R; the
                    // estimate variant is the same table without that test. In both, lines whose
                    // goods_tp is 'R' carry negated quantities, so they subtract from quantity
                    // totals. igst_amt takes tot_hc unless tax_cd is 'S', while sgst_amt and
                    // cgst_amt take tot_hc and tot_hc2 unless it is 'C'.
                    string cmdTxt = "SELECT " + columnList + " FROM " + (Firm.FirmEstimate ? _saleWithEstimateQuery : _saleQuery) + filterString + groupByString;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // OleDb binds ? markers by position, not by name. FromDate and ToDate must
                    // therefore be added first, for the two BETWEEN markers, followed by the
                    // filter values in the order GetFilterString wrote their markers.
                    cmd.Parameters.AddWithValue("?", _userInput.Period.FromDate);
                    cmd.Parameters.AddWithValue("?", _userInput.Period.ToDate);
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    // A fresh table per run, so column names and types come only from this query's
                    // result.
                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        // Fill creates one column for each alias in the outer SELECT, typed by
                        // what the provider returns, and loads every row the query produced.
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING SUM ROW
                    DataRow sumRow = customReportDataTable.NewRow();
                    // The totals row was made with NewRow but is not added until all sums are
                    // done, so the Compute calls below only see the fetched rows.
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // Column names are upper-cased in place for display. Later lookups by
                        // lower-case constants still work because DataColumnCollection falls back
                        // to a case-insensitive match when the name is unique.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                // Compute("SUM(qty)", "") adds every row. On an empty table it
                                // returns DBNull, which Convert.ToDecimal rejects; the empty catch
                                // then leaves that cell blank and the flag unchanged. A column
                                // whose type cannot be summed is skipped the same way.
                                sumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }
                    // bill_amt repeats on every item line of a bill, so a plain column sum would
                    // count each bill once per line. This block is used only when bill_no is also
                    // shown, so that bills can be told apart.
                    if (customReportDataTable.Columns.Contains(SaleReportColumnNames.bill_amt.ToLower()) && customReportDataTable.Columns.Contains(SaleReportColumnNames.bill_no.ToLower()))
                    {
                        // GET SUM FOR BILL AMT
                        try
                        {
                            // ToTable(true, ...) keeps the distinct bill_no and bill_amt pairs.
                            // Example: bill S1 at 500 on three lines and bill S2 at 200 on one
                            // line give 1700 row by row but 700 here, which is what goes into the
                            // totals row.
                            DataTable billDT = customReportDataTable.DefaultView.ToTable(true, new string[] { SaleReportColumnNames.bill_no, SaleReportColumnNames.bill_amt });
                            sumRow[SaleReportColumnNames.bill_amt] = Convert.ToDecimal(billDT.Compute("SUM(" + SaleReportColumnNames.bill_amt.ToLower() + ")", ""));
                            _sumRowAdded = true;
                        }
                        catch { }
                    }
                    // received_amt is a bill-level value repeated on each line, so it is also
                    // summed once per bill_no, and only when bill_no is shown.
                    if (customReportDataTable.Columns.Contains(SaleReportColumnNames.received_amt.ToLower()) && customReportDataTable.Columns.Contains(SaleReportColumnNames.bill_no.ToLower()))
                    {
                        // GET SUM FOR RECEIVED AMOUNT
                        try
                        {
                            // Distinct bill_no and received_amt pairs, so a bill received 300 on
                            // four lines adds 300 once, not 1200.
                            DataTable receivedDT = customReportDataTable.DefaultView.ToTable(true, new string[] { SaleReportColumnNames.bill_no, SaleReportColumnNames.received_amt });
                            sumRow[SaleReportColumnNames.received_amt] = Convert.ToDecimal(receivedDT.Compute("SUM(" + SaleReportColumnNames.received_amt.ToLower() + ")", ""));
                            _sumRowAdded = true;
                        }
                        catch { }
                    }
                    // balance_amt is bill amount less received amounts, taken once per bill in the
                    // same way.
                    if (customReportDataTable.Columns.Contains(SaleReportColumnNames.balance_amt.ToLower()) && customReportDataTable.Columns.Contains(SaleReportColumnNames.bill_no.ToLower()))
                    {
                        // GET SUM FOR BALANCE AMOUNT
                        try
                        {
                            // A bill with a balance of 150 across two lines adds 150 to the total.
                            DataTable balanceDT = customReportDataTable.DefaultView.ToTable(true, new string[] { SaleReportColumnNames.bill_no, SaleReportColumnNames.balance_amt });
                            sumRow[SaleReportColumnNames.balance_amt] = Convert.ToDecimal(balanceDT.Compute("SUM(" + SaleReportColumnNames.balance_amt.ToLower() + ")", ""));
                            _sumRowAdded = true;
                        }
                        catch { }
                    }
                    // If no chosen column could be summed, the table is shown without a totals row
                    // and _sumRowAdded stays false.
                    if (_sumRowAdded)
                    {
                        try
                        {
                            // The totals row is added last, so it sits at the bottom of the grid
                            // and is the final row written by the export. AcceptChanges marks
                            // every row as unchanged.
                            customReportDataTable.Rows.Add(sumRow);
                            customReportDataTable.AcceptChanges();
                        }
                        catch { }
                    }
                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // The grid shows the table's DefaultView, which the search box filters
                            // later through RowFilter.
                            dataGridView1.DataSource = customReportDataTable;
                            // Runs inside the posted UI callback and queues one more callback of
                            // its own, which styles the columns and restores the cursor.
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // Any failure while building or running the query ends here. The cursor reset is
                // posted to the UI thread, the full exception text is shown, and Close is called.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET PURCHASE REPORT
        private void GetPurchaseReport()
        {
            try
            {
                // Purchase amounts that are summed when grouping and in the totals row.
                // sale_net_amt is net_rate times the signed quantity in the purchase derived
                // table, so lines with goods_tp 'R' subtract from it.
                string[] numCols = new string[]
                {
                    PurchaseReportColumnNames.qty,
                    PurchaseReportColumnNames.qty_free,
                    PurchaseReportColumnNames.qty_total,
                    PurchaseReportColumnNames.gross_amt,
                    PurchaseReportColumnNames.discount_amt,
                    PurchaseReportColumnNames.scheme_amt,
                    PurchaseReportColumnNames.taxable_amt,
                    PurchaseReportColumnNames.igst_amt,
                    PurchaseReportColumnNames.sgst_amt,
                    PurchaseReportColumnNames.cgst_amt,
                    PurchaseReportColumnNames.gst_amt,
                    PurchaseReportColumnNames.net_amt,
                    PurchaseReportColumnNames.cess_amt,
                    PurchaseReportColumnNames.discount_total,
                    PurchaseReportColumnNames.sale_net_amt
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Same build as the sale report. With grouping, a chosen number column becomes
                // SUM(col) AS col and the rest are selected and grouped; without grouping, every
                // column is selected as it is.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        columnList += ", " + col;
                    }
                }
                // The filter's markers follow the two date markers. The period tests receive_date,
                // the alias of recd_dt, not the supplier's bill_date, so an entry counts by when
                // it was received.
                string filter = GetFilterString();
                filterString = " WHERE RECEIVE_DATE BETWEEN ? AND ? " + (string.IsNullOrWhiteSpace(filter) ? "" : " AND " + filter);
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // Both purchase derived tables keep only trn_id '07' and match lines to their
                    // entries on trn_id + rec_no. The non-estimate table also needs rec_no to
                    // start with T or R. As in sales, goods_tp 'R' negates the quantities.
                    string cmdTxt = "SELECT " + columnList + " FROM " + (Firm.FirmEstimate ? _purchaseWithEstimateQuery : _purchaseQuery) + filterString + groupByString;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // Positional binding: the two date values go first, then the filter values in
                    // marker order.
                    cmd.Parameters.AddWithValue("?", _userInput.Period.FromDate);
                    cmd.Parameters.AddWithValue("?", _userInput.Period.ToDate);
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING SUM ROW
                    DataRow sumRow = customReportDataTable.NewRow();
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // Upper-cased for display; lower-case lookups below still find the columns
                        // through the case-insensitive fallback.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                // A column that cannot be summed, or an empty table that gives
                                // DBNull, is skipped by the empty catch.
                                sumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }
                    // bill_amt repeats on each line of a purchase entry and is summed once per
                    // receive_no, which identifies the entry here, rather than per bill_no. It
                    // applies only when receive_no is shown.
                    if (customReportDataTable.Columns.Contains(PurchaseReportColumnNames.bill_amt.ToLower()) && customReportDataTable.Columns.Contains(PurchaseReportColumnNames.receive_no.ToLower()))
                    {
                        // GET SUM FOR BILL AMT
                        try
                        {
                            // Distinct receive_no and bill_amt pairs: entry T1 at 300 on two lines
                            // adds 300, not 600.
                            DataTable billDT = customReportDataTable.DefaultView.ToTable(true, new string[] { PurchaseReportColumnNames.receive_no, PurchaseReportColumnNames.bill_amt });
                            sumRow[PurchaseReportColumnNames.bill_amt] = Convert.ToDecimal(billDT.Compute("SUM(" + PurchaseReportColumnNames.bill_amt.ToLower() + ")", ""));
                            _sumRowAdded = true;
                        }
                        catch { }
                    }
                    // No totals row unless at least one sum succeeded.
                    if (_sumRowAdded)
                    {
                        try
                        {
                            // Added last so it is the bottom row of the grid and of the export.
                            customReportDataTable.Rows.Add(sumRow);
                            customReportDataTable.AcceptChanges();
                        }
                        catch { }
                    }
                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // Bound on the UI thread; the search box filters this table's
                            // DefaultView later.
                            dataGridView1.DataSource = customReportDataTable;
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // Any failure ends here: the cursor reset is posted, the exception text is shown
                // and the form is closed.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET CREDIT NOTE CUST REPORT
        private void GetCreditNoteCustReport()
        {
            try
            {
                // No scheme or cess amount appears in this list, so those columns are neither
                // summed when grouping nor totalled, even when chosen.
                string[] numCols = new string[]
                {
                    CreditNoteCustReportColumnNames.qty,
                    CreditNoteCustReportColumnNames.qty_free,
                    CreditNoteCustReportColumnNames.qty_total,
                    CreditNoteCustReportColumnNames.gross_amt,
                    CreditNoteCustReportColumnNames.discount_amt,
                    CreditNoteCustReportColumnNames.taxable_amt,
                    CreditNoteCustReportColumnNames.igst_amt,
                    CreditNoteCustReportColumnNames.sgst_amt,
                    CreditNoteCustReportColumnNames.cgst_amt,
                    CreditNoteCustReportColumnNames.gst_amt,
                    CreditNoteCustReportColumnNames.net_amt
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Grouped, the listed amounts are summed and every other chosen column becomes a
                // group key; ungrouped, each note line is one row.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        columnList += ", " + col;
                    }
                }
                string filter = GetFilterString();
                // credit_note_date is the alias of acc_dt, so notes are picked by their own date
                // and not by the date of the bill they refer to.
                filterString = " WHERE CREDIT_NOTE_DATE BETWEEN ? AND ? " + (string.IsNullOrWhiteSpace(filter) ? "" : " AND " + filter);
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // The non-estimate table requires bill_tp 'T' and a customer GSTIN that is not
                    // blank after TRIM; the estimate variant drops both tests. Both require
                    // note_tp 'Goods', acc_tp 'CUST' and an acc_no starting with C. Quantities are
                    // not sign-flipped in either table.
                    string cmdTxt = "SELECT " + columnList + " FROM " + (Firm.FirmEstimate ? _creditNoteCustWithEstimateQuery : _creditNoteCustQuery) + filterString + groupByString;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // Date values bound first, for the two BETWEEN markers, then the filter values
                    // in order.
                    cmd.Parameters.AddWithValue("?", _userInput.Period.FromDate);
                    cmd.Parameters.AddWithValue("?", _userInput.Period.ToDate);
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING SUM ROW
                    DataRow sumRow = customReportDataTable.NewRow();
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // Display names are upper-cased; Compute below still reaches them through
                        // lower-case names.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                sumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }
                    // credit_note_amt is the note's total, repeated on each of its lines, so it is
                    // summed once per note and only when credit_note_no is also shown.
                    if (customReportDataTable.Columns.Contains(CreditNoteCustReportColumnNames.credit_note_amt.ToLower()) && customReportDataTable.Columns.Contains(CreditNoteCustReportColumnNames.credit_note_no.ToLower()))
                    {
                        // GET SUM FOR CREDITNOTE AMT
                        try
                        {
                            // A note C1 at 400 on two lines and a note C2 at 100 on one line add
                            // 500 rather than 900.
                            DataTable billDT = customReportDataTable.DefaultView.ToTable(true, new string[] { CreditNoteCustReportColumnNames.credit_note_no, CreditNoteCustReportColumnNames.credit_note_amt });
                            sumRow[CreditNoteCustReportColumnNames.credit_note_amt] = Convert.ToDecimal(billDT.Compute("SUM(" + CreditNoteCustReportColumnNames.credit_note_amt.ToLower() + ")", ""));
                            _sumRowAdded = true;
                        }
                        catch { }
                    }
                    // Without any successful sum the table is shown with no totals row.
                    if (_sumRowAdded)
                    {
                        try
                        {
                            customReportDataTable.Rows.Add(sumRow);
                            customReportDataTable.AcceptChanges();
                        }
                        catch { }
                    }
                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // Bound on the UI thread, then styled by SetDGVColumnProperties.
                            dataGridView1.DataSource = customReportDataTable;
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // The error path posts the cursor reset, shows the exception and closes the form.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET DEBIT NOTE SUPP REPORT
        private void GetDebitNoteSuppReport()
        {
            try
            {
                // Same list of summable amounts as the credit note report: no scheme or cess
                // columns.
                string[] numCols = new string[]
                {
                    DebitNoteSuppReportColumnNames.qty,
                    DebitNoteSuppReportColumnNames.qty_free,
                    DebitNoteSuppReportColumnNames.qty_total,
                    DebitNoteSuppReportColumnNames.gross_amt,
                    DebitNoteSuppReportColumnNames.discount_amt,
                    DebitNoteSuppReportColumnNames.taxable_amt,
                    DebitNoteSuppReportColumnNames.igst_amt,
                    DebitNoteSuppReportColumnNames.sgst_amt,
                    DebitNoteSuppReportColumnNames.cgst_amt,
                    DebitNoteSuppReportColumnNames.gst_amt,
                    DebitNoteSuppReportColumnNames.net_amt
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Builds the outer column list and group keys as in the other reports.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        columnList += ", " + col;
                    }
                }
                string filter = GetFilterString();
                // debit_note_date is the alias of acc_dt on the note itself.
                filterString = " WHERE DEBIT_NOTE_DATE BETWEEN ? AND ? " + (string.IsNullOrWhiteSpace(filter) ? "" : " AND " + filter);
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // The non-estimate table requires bill_tp 'T' and a non-blank supplier GSTIN;
                    // both variants need note_tp 'Goods', acc_tp 'SUPP' and an acc_no starting
                    // with D. Here expiry is text from RIGHT(DTOC(exp_dt), 7), so the grid treats
                    // it as a string column.
                    string cmdTxt = "SELECT " + columnList + " FROM " + (Firm.FirmEstimate ? _debitNoteSuppWithEstimateQuery : _debitNoteSuppQuery) + filterString + groupByString;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // Positional binding: the period goes first, then the filter values.
                    cmd.Parameters.AddWithValue("?", _userInput.Period.FromDate);
                    cmd.Parameters.AddWithValue("?", _userInput.Period.ToDate);
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING SUM ROW
                    DataRow sumRow = customReportDataTable.NewRow();
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // Upper-case display names, with case-insensitive lookups for the sums
                        // below.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                sumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }
                    // debit_note_amt repeats on each line of a note and is totalled once per
                    // debit_note_no, only when that column is shown.
                    if (customReportDataTable.Columns.Contains(DebitNoteSuppReportColumnNames.debit_note_amt.ToLower()) && customReportDataTable.Columns.Contains(DebitNoteSuppReportColumnNames.debit_note_no.ToLower()))
                    {
                        // GET SUM FOR DEBIT NOTE AMT
                        try
                        {
                            // Distinct pairs: a note D1 at 250 on three lines adds 250.
                            DataTable billDT = customReportDataTable.DefaultView.ToTable(true, new string[] { DebitNoteSuppReportColumnNames.debit_note_no, DebitNoteSuppReportColumnNames.debit_note_amt });
                            sumRow[DebitNoteSuppReportColumnNames.debit_note_amt] = Convert.ToDecimal(billDT.Compute("SUM(" + DebitNoteSuppReportColumnNames.debit_note_amt.ToLower() + ")", ""));
                            _sumRowAdded = true;
                        }
                        catch { }
                    }
                    // A totals row is added only when at least one sum worked.
                    if (_sumRowAdded)
                    {
                        try
                        {
                            customReportDataTable.Rows.Add(sumRow);
                            customReportDataTable.AcceptChanges();
                        }
                        catch { }
                    }
                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // Bound on the UI thread.
                            dataGridView1.DataSource = customReportDataTable;
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // Error path: cursor reset posted, message shown, form closed.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET PRODUCT REPORT
        private void GetProductReport()
        {
            try
            {
                // Stock and quantity columns of the product table that are summed when grouping
                // and in the totals row.
                string[] numCols = new string[]
                {
                    ProductReportColumnNames.stock_opening_qty,
                    ProductReportColumnNames.stock_current_qty,
                    ProductReportColumnNames.stock_current_value,
                    ProductReportColumnNames.qty_in,
                    ProductReportColumnNames.qty_out,
                    ProductReportColumnNames.order_qty
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Same column-list build. Grouping, for example by company_name with
                // stock_current_value, totals the stock value for each company.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        columnList += ", " + col;
                    }
                }
                string filter = GetFilterString();
                // The product table has no date, so no period test is made. WHERE appears only
                // when a filter exists, and the filter's markers are then the first markers in the
                // text.
                filterString = string.IsNullOrWhiteSpace(filter) ? "" : " WHERE " + filter;
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // The product report uses _productQuery whatever FirmEstimate holds.
                    string cmdTxt = "SELECT " + columnList + " FROM " + (Firm.FirmEstimate ? _productQuery : _productQuery) + filterString + groupByString;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // With no date markers, only the filter values are bound, in marker order.
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING SUM ROW
                    DataRow sumRow = customReportDataTable.NewRow();
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // Upper-cased display names; Compute below uses lower case and still finds
                        // them.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                // Each listed stock column is summed over all products fetched;
                                // DBNull or a column that cannot be summed is skipped.
                                sumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }
                    // No per-document amounts exist here, so the totals row holds only the column
                    // sums.
                    if (_sumRowAdded)
                    {
                        try
                        {
                            customReportDataTable.Rows.Add(sumRow);
                            customReportDataTable.AcceptChanges();
                        }
                        catch { }
                    }
                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // Bound on the UI thread.
                            dataGridView1.DataSource = customReportDataTable;
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // Error path: cursor reset posted, message shown, form closed.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET RECEIPT REPORT
        private void GetReceiptReport()
        {
            try
            {
                // The amount columns the receipt table splits by receipt type, plus
                // receipt_amount; all are summed when grouping and in the totals row.
                string[] numCols = new string[]
                {
                    ReceiptReportColumnNames.amount_credit_opening,
                    ReceiptReportColumnNames.amount_debit_opening,
                    ReceiptReportColumnNames.amount_credit_crn,
                    ReceiptReportColumnNames.amount_debit_crn,
                    ReceiptReportColumnNames.amount_credit_adjust,
                    ReceiptReportColumnNames.amount_debit_adjust,
                    ReceiptReportColumnNames.amount_credit,
                    ReceiptReportColumnNames.amount_debit,
                    ReceiptReportColumnNames.receipt_amount
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Builds the outer column list; grouping by customer_name with receipt_amount, for
                // example, gives one total per customer.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        columnList += ", " + col;
                    }
                }
                string filter = GetFilterString();
                // receipt_date is pay_dt for entries from the receipt rows and inv_dt for cash
                // bills, so both kinds fall into the period by their own date.
                filterString = " WHERE RECEIPT_DATE BETWEEN ? AND ? " + (string.IsNullOrWhiteSpace(filter) ? "" : " AND " + filter);
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // The receipt table is a UNION ALL of receipt entries with bill_type 'CREDIT'
                    // and of cash bills with receipt_type 'CASH'. Entry amounts go into column
                    // pairs by recd_tp (OPEN, CR_N, ADJU, or CASH and CHEQ), and an OPEN entry has
                    // a receipt_amount of 0. The non-estimate table limits bill numbers to blank
                    // or starting with T, S or R, or with *T, *S or *R.
                    string cmdTxt = "SELECT " + columnList + " FROM " + (Firm.FirmEstimate ? _receiptWithEstimateQuery : _receiptQuery) + filterString + groupByString;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // The period comes first, then the filter values, matching the marker order.
                    cmd.Parameters.AddWithValue("?", _userInput.Period.FromDate);
                    cmd.Parameters.AddWithValue("?", _userInput.Period.ToDate);
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING SUM ROW
                    DataRow sumRow = customReportDataTable.NewRow();
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // Upper-case display names with case-insensitive lookup for the sums.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                // Sums each listed amount over all receipt rows; a receipt_amount
                                // of 200 on a bill and 300 on account add up to 500.
                                sumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }
                    // No per-bill de-duplication is needed here, since each receipt row carries
                    // only its own amount.
                    if (_sumRowAdded)
                    {
                        try
                        {
                            customReportDataTable.Rows.Add(sumRow);
                            customReportDataTable.AcceptChanges();
                        }
                        catch { }
                    }
                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // Bound on the UI thread.
                            dataGridView1.DataSource = customReportDataTable;
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // Error path: cursor reset posted, message shown, form closed.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET PAYMENT REPORT
        private void GetPaymentReport()
        {
            try
            {
                // Payment amount columns split by payment type, plus payment_amount, summed when
                // grouping and in the totals row.
                string[] numCols = new string[]
                {
                    PaymentReportColumnNames.amount_credit_opening,
                    PaymentReportColumnNames.amount_debit_opening,
                    PaymentReportColumnNames.amount_credit_drn,
                    PaymentReportColumnNames.amount_debit_drn,
                    PaymentReportColumnNames.amount_credit_adjust,
                    PaymentReportColumnNames.amount_debit_adjust,
                    PaymentReportColumnNames.amount_credit,
                    PaymentReportColumnNames.amount_debit,
                    PaymentReportColumnNames.payment_amount
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Same column-list build as the other reports.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        columnList += ", " + col;
                    }
                }
                string filter = GetFilterString();
                // payment_date is pay_dt for payment entries and bill_dt for cash purchases in the
                // payment table.
                filterString = " WHERE PAYMENT_DATE BETWEEN ? AND ? " + (string.IsNullOrWhiteSpace(filter) ? "" : " AND " + filter);
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // The payment table mirrors the receipt table on the supplier side: entries
                    // typed by recd_tp (OPEN, DR_N, ADJU, or CASH and CHEQ), with payment_amount
                    // set to amt_dr minus amt_cr, plus cash purchases carried as amount_debit. The
                    // non-estimate table limits rec_no to blank or starting with T, R, *T or *R.
                    string cmdTxt = "SELECT " + columnList + " FROM " + (Firm.FirmEstimate ? _paymentWithEstimateQuery : _paymentQuery) + filterString + groupByString;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // Positional binding: the period goes first, then the filter values.
                    cmd.Parameters.AddWithValue("?", _userInput.Period.FromDate);
                    cmd.Parameters.AddWithValue("?", _userInput.Period.ToDate);
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING SUM ROW
                    DataRow sumRow = customReportDataTable.NewRow();
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // Upper-case display names with case-insensitive lookup.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                // A column that cannot be summed, or an empty result, is skipped
                                // by the empty catch.
                                sumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }
                    // The totals row is added only when a sum succeeded.
                    if (_sumRowAdded)
                    {
                        try
                        {
                            customReportDataTable.Rows.Add(sumRow);
                            customReportDataTable.AcceptChanges();
                        }
                        catch { }
                    }
                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // Bound on the UI thread.
                            dataGridView1.DataSource = customReportDataTable;
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // Error path: cursor reset posted, message shown, form closed.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET PARTY SALE PURCHASE REPORT
        private void GetPartySalePurchaseReport()
        {
            try
            {
                // Amount columns of the combined sale and purchase table that are summed when
                // grouping and in the totals row.
                string[] numCols = new string[]
                {
                    PartySalePurchReportColumnNames.qty,
                    PartySalePurchReportColumnNames.qty_free,
                    PartySalePurchReportColumnNames.qty_total,
                    PartySalePurchReportColumnNames.gross_amt,
                    PartySalePurchReportColumnNames.discount_amt,
                    PartySalePurchReportColumnNames.scheme_amt,
                    PartySalePurchReportColumnNames.taxable_amt,
                    PartySalePurchReportColumnNames.igst_amt,
                    PartySalePurchReportColumnNames.sgst_amt,
                    PartySalePurchReportColumnNames.cgst_amt,
                    PartySalePurchReportColumnNames.gst_amt,
                    PartySalePurchReportColumnNames.net_amt,
                    PartySalePurchReportColumnNames.cess_amt,
                    PartySalePurchReportColumnNames.discount_special_amt,
                    PartySalePurchReportColumnNames.discount_total
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Grouping by party_name with net_amt gives, for each party, its sales less its
                // purchases, because the purchase half of the table is negated.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        columnList += ", " + col;
                    }
                }
                string filter = GetFilterString();
                // receive_date is inv_dt on the sale half and recd_dt on the purchase half, so one
                // period test covers both halves.
                filterString = " WHERE RECEIVE_DATE BETWEEN ? AND ? " + (string.IsNullOrWhiteSpace(filter) ? "" : " AND " + filter);
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // The table is a UNION ALL of sale lines ('SALE ') and purchase lines
                    // ('PURCH') for parties whose nm1 field is not blank, with every purchase
                    // amount, rate and quantity multiplied by -1.00. Example: one party with a
                    // sale net_amt of 1000 and a purchase net_amt of 600 sums to 400. The
                    // non-estimate table keeps the bill and receive number prefix tests.
                    string cmdTxt = "SELECT " + columnList + " FROM " + (Firm.FirmEstimate ? _partySalePurchaseWithEstimateQuery : _partySalePurchaseQuery) + filterString + groupByString;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // The period comes first, then the filter values, matching the marker order.
                    cmd.Parameters.AddWithValue("?", _userInput.Period.FromDate);
                    cmd.Parameters.AddWithValue("?", _userInput.Period.ToDate);
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING SUM ROW
                    DataRow sumRow = customReportDataTable.NewRow();
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // Upper-cased display names; sums below use lower case and the
                        // case-insensitive lookup.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                sumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }
                    // bill_amt repeats per line and is summed once per bill_no. Purchase bill
                    // amounts are negative here, so the total is sale bills less purchase bills.
                    if (customReportDataTable.Columns.Contains(PartySalePurchReportColumnNames.bill_amt.ToLower()) && customReportDataTable.Columns.Contains(PartySalePurchReportColumnNames.bill_no.ToLower()))
                    {
                        // GET SUM FOR BILL AMT
                        try
                        {
                            // Distinct pairs: a sale bill at 800 on two lines and a purchase bill
                            // at -300 on one line give 500.
                            DataTable billDT = customReportDataTable.DefaultView.ToTable(true, new string[] { PartySalePurchReportColumnNames.bill_no, PartySalePurchReportColumnNames.bill_amt });
                            sumRow[PartySalePurchReportColumnNames.bill_amt] = Convert.ToDecimal(billDT.Compute("SUM(" + PartySalePurchReportColumnNames.bill_amt.ToLower() + ")", ""));
                            _sumRowAdded = true;
                        }
                        catch { }
                    }
                    // Without any successful sum, no totals row is added.
                    if (_sumRowAdded)
                    {
                        try
                        {
                            customReportDataTable.Rows.Add(sumRow);
                            customReportDataTable.AcceptChanges();
                        }
                        catch { }
                    }
                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // Bound on the UI thread.
                            dataGridView1.DataSource = customReportDataTable;
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // Error path: cursor reset posted, message shown, form closed.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET PARTY STATEMENT REPORT
        private void GetPartyStatementReport()
        {
            try
            {
                // Only the debit and credit columns are totalled. net_amt is summed by the SQL
                // itself and removed before display.
                string[] numCols = new string[]
                {
                    PartyStatementReportColumnNames.dr_amt,
                    PartyStatementReportColumnNames.cr_amt
                };
                List<string> cols = new List<string> { };
                string columnList = "";
                string groupByString = "";
                string filterString = "";
                // Grouped, dr_amt and cr_amt are summed and the other chosen columns become keys.
                foreach (string col in _selectColumns)
                {
                    if (_groupReport)
                    {
                        if (numCols.Contains(col.ToLower()))
                        {
                            columnList += ", SUM(" + col + ") AS " + col;
                        }
                        else
                        {
                            columnList += ", " + col;
                            groupByString += ", " + col;
                        }
                    }
                    else
                    {
                        columnList += ", " + col;
                        // Every line still sums NET_AMT, so every column is a GROUP BY key.
                        groupByString += ", " + col;
                    }
                }
                string filter = GetFilterString();
                // No period markers are used: the whole history is fetched so that the balance
                // walk below can start from each party's current stored balance, and the period is
                // applied in memory afterwards.
                filterString = string.IsNullOrWhiteSpace(filter) ? "" : " WHERE " + filter;
                if (!string.IsNullOrWhiteSpace(columnList))
                {
                    columnList = " " + columnList.Substring(1) + " ";
                }
                if (!string.IsNullOrWhiteSpace(groupByString))
                {
                    groupByString = " GROUP BY " + groupByString.Substring(1);
                }

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // Example with party_name and doc_date chosen: it selects those two plus the
                    // summed net amount as NET_AMT and order_by, groups by party_name, doc_date
                    // and order_by, and orders by doc_date and then order_by. The order_by
                    // literals are 1 for purchase, 2 payment, 3 sale, 4 receipt, 5 credit note and
                    // 6 debit note, which fixes the order of entries on the same date.
                    string cmdTxt = "SELECT " + columnList + ", SUM(" + PartyStatementReportColumnNames.net_amt + ") AS NET_AMT, order_by FROM " + (Firm.FirmEstimate ? _partyStatementWithEstimateQuery : _partyStatementQuery) + filterString + (string.IsNullOrWhiteSpace(groupByString) ? " GROUP BY order_by" : groupByString + ", order_by") + " ORDER BY " + (_selectColumns.Any(c => c.ToLower() == PartyStatementReportColumnNames.doc_date) ? "doc_date, " : "") + "order_by";
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // These filter values are copied into the command here, before GetPartyBalance
                    // clears _filterValues and refills it with party values only. That order keeps
                    // each marker bound to its own value.
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable customReportDataTable = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(customReportDataTable);
                    }

                    //ADDING OPENING AMOUNT ROW
                    decimal openingAmt = GetPartyBalance();
                    // net_amt is signed so that a positive amount raises a balance stored as
                    // Debit. Credit sales, debit notes and payments are positive; credit
                    // purchases, credit notes and receipts are negative; cash sales and cash
                    // purchases are zero.
                    int rowCount = customReportDataTable.Rows.Count;
                    // Walks from the newest row back to the oldest. Each row gets the balance as
                    // it stood after that row, and then that row's net_amt is taken off to give
                    // the balance before it. Example: a master balance of 1000, with last two rows
                    // of net_amt 200 and -50. The last row shows 1000 and the one before it shows
                    // 800, and the walk carries on from 850. When the loop ends, openingAmt holds
                    // the balance before the oldest row fetched. The walk relies on the query's
                    // ORDER BY doc_date, order_by being the order in which the entries happened
                    // (order_by alone when DOC_DATE was not chosen, as a grouped query can sort
                    // only by what it groups on).
                    for (int index = rowCount - 1; index >= 0; index--)
                    {
                        // CLOSING_BALANCE exists only when it was chosen. The query fills it with
                        // zero, and this loop replaces each value with the walked balance.
                        if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.closing_balance.ToUpper()))
                            customReportDataTable.Rows[index]["CLOSING_BALANCE"] = openingAmt;
                        // Stepping back over a receipt row, whose net_amt is negative, raises the
                        // balance: at 500, a row with net_amt -300 leaves 800 for the row above.
                        openingAmt = (Convert.ToDecimal(customReportDataTable.Rows[index]["net_amt"]) * -1) + openingAmt;
                    }
                    // FILTER ROWS HAVING REPORT FROM DATES
                    if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.doc_date.ToUpper()))
                    {
                        // The date window is applied only after the walk, so rows outside the
                        // period still shaped the balances of the rows kept. The Select compares
                        // DOC_DATE with dd-MMM-yyyy text literals, includes both ends, and
                        // re-sorts by date and then order_by. When DOC_DATE was not chosen, no row
                        // is dropped.
                        DataRow[] filterRows = customReportDataTable.Select(PartyStatementReportColumnNames.doc_date + ">='" + _userInput.Period.FromDate.ToString("dd-MMM-yyyy") + "' AND " +
                            PartyStatementReportColumnNames.doc_date + "<='" + _userInput.Period.ToDate.ToString("dd-MMM-yyyy") +
                            "'", PartyStatementReportColumnNames.doc_date + " ASC, order_by ASC");
                        // CopyToDataTable builds a new table with the same columns, so each kept
                        // row carries its walked CLOSING_BALANCE.
                        if (filterRows != null && filterRows.Length > 0)
                            customReportDataTable = filterRows.CopyToDataTable();
                        else
                        {
                            // With nothing in the period the user is told. Invoke blocks this
                            // worker until the UI thread has reset the cursor and closed the form,
                            // and the return skips everything below.
                            MessageBox.Show("NO DATA", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.Invoke(
                            new Action(() =>
                            {
                                this.Cursor = Cursors.Default;
                                Close();
                            }));
                            return;
                        }
                    }
                    // INSERT OPENING ROW AT TOP
                    if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.closing_balance.ToUpper()))
                    {
                        try
                        {
                            // The opening row is built only when CLOSING_BALANCE was chosen. At
                            // this point openingAmt is the balance before the oldest row fetched,
                            // not before the first row kept; the adjustment further down closes
                            // that gap.
                            DataRow openingDR = customReportDataTable.NewRow();
                            // order_by is given 0 because every query row has 1 to 6; the column
                            // is dropped shortly after this.
                            openingDR["order_by"] = 0;
                            if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.doc_date.ToUpper()))
                                openingDR["DOC_DATE"] = _userInput.Period.FromDate;
                            if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.txn_type.ToUpper()))
                                openingDR["TXN_TYPE"] = "OPENING";
                            // A positive opening goes to the debit side. A zero or negative
                            // opening goes to CR_AMT with its sign kept, so a balance of -250
                            // shows DR_AMT 0 and CR_AMT -250.
                            if (openingAmt > 0)
                            {
                                if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.dr_amt.ToUpper()))
                                    openingDR["DR_AMT"] = openingAmt;
                                if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.cr_amt.ToUpper()))
                                    openingDR["CR_AMT"] = 0;
                            }
                            else if (openingAmt <= 0)
                            {
                                if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.dr_amt.ToUpper()))
                                    openingDR["DR_AMT"] = 0;
                                if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.cr_amt.ToUpper()))
                                    openingDR["CR_AMT"] = openingAmt;
                            }
                            // NET_AMT always exists here because the query selects the summed net
                            // amount under that name.
                            openingDR["NET_AMT"] = openingAmt;
                            if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.closing_balance.ToUpper()))
                                openingDR["CLOSING_BALANCE"] = openingAmt;
                            // InsertAt 0 puts the opening row above the date-sorted rows;
                            // AcceptChanges marks it unchanged.
                            customReportDataTable.Rows.InsertAt(openingDR, 0);
                            customReportDataTable.AcceptChanges();
                        }
                        catch (Exception ex)
                        {
                            // A failure here only shows a message, and the statement carries on
                            // without an opening row.
                            MessageBox.Show(ex.ToString());
                        }
                    }
                    // ORDER_BY was needed only to group and sort. It is dropped before the totals
                    // loop, so it is neither totalled, shown nor exported.
                    customReportDataTable.Columns.Remove("ORDER_BY");
                    customReportDataTable.AcceptChanges();

                    //// ADDING TOTAL & CLOSING SUM ROW
                    // CHANGE ROW PROPERTIES TO ADD TOTAL ROW
                    DataRow totalSumRow = customReportDataTable.NewRow();
                    // Reset before the totals so the flag reflects only this run.
                    _sumRowAdded = false;
                    foreach (DataColumn col in customReportDataTable.Columns)
                    {
                        // The remaining columns are upper-cased for display.
                        col.ColumnName = col.ColumnName.Trim().ToUpper();

                        // GET SUM OF COLUMNS WHICH ARE NUMERICAL
                        try
                        {
                            if (numCols.Contains(col.ColumnName.ToLower()))
                            {
                                // The DR_AMT and CR_AMT totals include the opening row at index 0.
                                totalSumRow[col.ColumnName] = Convert.ToDecimal(customReportDataTable.Compute("SUM(" + col.ColumnName.ToLower() + ")", ""));
                                _sumRowAdded = true;
                            }
                        }
                        catch { }
                    }

                    // PROCEED ONLY IF SUM ROW ADDED
                    if (_sumRowAdded)
                    {
                        try
                        {
                            // ADD CLOSING BALANCE
                            if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.closing_balance.ToUpper()))
                            {
                                if (customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.cr_amt.ToUpper()) && customReportDataTable.Columns.Contains(PartyStatementReportColumnNames.dr_amt.ToUpper()))
                                {
                                    // lastBalance is the balance after the last row kept. Taking
                                    // the period's movement off it leaves openingDifference. The
                                    // movement is total DR less total CR, with the opening row
                                    // included. openingDifference is the gap between the opening
                                    // row and the balance just before the first row kept, and it is
                                    // added to the opening row's debit or credit. Since dr_amt less
                                    // cr_amt equals net_amt on every statement row, here is an
                                    // example. With an opening row of DR 800 and a balance of 1000
                                    // before the first kept row, openingDifference is 200 and the
                                    // opening debit becomes 1000.
                                    decimal lastBalance = Convert.ToDecimal(customReportDataTable.Rows[customReportDataTable.Rows.Count - 1][PartyStatementReportColumnNames.closing_balance]);
                                    // Example: a last kept balance of 1500, a DR total of 900 and
                                    // a CR total of 200 make a movement of 700, so
                                    // openingDifference is 800.
                                    decimal openingDifference = lastBalance - (Convert.ToDecimal(totalSumRow["DR_AMT"]) - Convert.ToDecimal(totalSumRow["CR_AMT"]));
                                    // A positive gap is added to both the opening debit and the DR
                                    // total, so the totals row still equals the column sum.
                                    if (openingDifference > 0)
                                    {
                                        customReportDataTable.Rows[0]["DR_AMT"] = Convert.ToDecimal(customReportDataTable.Rows[0]["DR_AMT"]) + openingDifference;
                                        totalSumRow["DR_AMT"] = Convert.ToDecimal(totalSumRow["DR_AMT"]) + openingDifference;
                                    }
                                    else if (openingDifference < 0)
                                    {
                                        // A negative gap is added as a positive amount to both the
                                        // opening credit and the CR total.
                                        customReportDataTable.Rows[0]["CR_AMT"] = Convert.ToDecimal(customReportDataTable.Rows[0]["CR_AMT"]) + (openingDifference * -1);
                                        totalSumRow["CR_AMT"] = Convert.ToDecimal(totalSumRow["CR_AMT"]) + (openingDifference * -1);
                                    }
                                }
                                // Adjust clossing & dr,cr amounts
                                {
                                    // Collapses the opening row onto one side: openingCredit holds
                                    // its CR_AMT and openingDebit its DR_AMT. When the debit side
                                    // is larger in size, CR_AMT is cleared, and both inner branches
                                    // set DR_AMT and the balance to DR less CR. DR 500 with CR -200
                                    // gives DR 700, CR 0 and a balance of 700.
                                    var openingCredit = Convert.ToDecimal(customReportDataTable.Rows[0][PartyStatementReportColumnNames.cr_amt]);
                                    // Both opening sides are read after any gap was added above.
                                    var openingDebit = Convert.ToDecimal(customReportDataTable.Rows[0][PartyStatementReportColumnNames.dr_amt]);
                                    // Compares sizes, not signs, so a large negative credit can
                                    // still outweigh a debit; equal sizes fall to the else branch.
                                    if (Math.Abs(openingDebit) > Math.Abs(openingCredit))
                                    {
                                        // The credit side is cleared, and the debit side then
                                        // takes the difference.
                                        customReportDataTable.Rows[0][PartyStatementReportColumnNames.cr_amt] = 0;
                                        if (openingCredit < 0)
                                        {
                                            customReportDataTable.Rows[0][PartyStatementReportColumnNames.dr_amt] = openingDebit + (openingCredit * -1);
                                            customReportDataTable.Rows[0][PartyStatementReportColumnNames.closing_balance] = openingDebit + (openingCredit * -1);
                                        }
                                        else
                                        {
                                            customReportDataTable.Rows[0][PartyStatementReportColumnNames.dr_amt] = openingDebit - openingCredit;
                                            customReportDataTable.Rows[0][PartyStatementReportColumnNames.closing_balance] = openingDebit - openingCredit;
                                        }
                                    }
                                    else
                                    {
                                        // When credit is at least as large in size, DR_AMT is
                                        // cleared. Example: DR -100 with CR 300 gives CR 400 and a
                                        // balance of -400.
                                        customReportDataTable.Rows[0][PartyStatementReportColumnNames.dr_amt] = 0;
                                        if (openingDebit < 0)
                                        {
                                            customReportDataTable.Rows[0][PartyStatementReportColumnNames.cr_amt] = (openingDebit * -1) + openingCredit;
                                            customReportDataTable.Rows[0][PartyStatementReportColumnNames.closing_balance] = ((openingDebit * -1) + openingCredit) * -1;
                                        }
                                        else
                                        {
                                            customReportDataTable.Rows[0][PartyStatementReportColumnNames.cr_amt] = openingDebit + openingCredit;
                                            customReportDataTable.Rows[0][PartyStatementReportColumnNames.closing_balance] = ((openingDebit) + openingCredit) * -1;
                                        }
                                    }
                                }
                                // Both totals are rewritten as decimals before the row is added.
                                totalSumRow["DR_AMT"] = Convert.ToDecimal(totalSumRow["DR_AMT"]);
                                totalSumRow["CR_AMT"] = Convert.ToDecimal(totalSumRow["CR_AMT"]);
                                // The totals row is added only inside this CLOSING_BALANCE branch,
                                // after the opening-row changes, so it is the last row. Setting
                                // CLOSING_BALANCE after Rows.Add updates the row in place: DR 1500
                                // and CR 600 give 900.
                                customReportDataTable.Rows.Add(totalSumRow);
                                totalSumRow["CLOSING_BALANCE"] = Convert.ToDecimal(totalSumRow["DR_AMT"]) - Convert.ToDecimal(totalSumRow["CR_AMT"]);
                            }
                        }
                        catch { }
                    }
                    // REMOVE NET AMOUNT COLUMN
                    customReportDataTable.Columns.Remove(PartyStatementReportColumnNames.net_amt);
                    // Accept changes
                    customReportDataTable.AcceptChanges();

                    // SET REPORT DATATABLE TO DATAGRIDVIEW
                    this.BeginInvoke(
                        new Action(() =>
                        {
                            // Bound on the UI thread once NET_AMT has been removed.
                            dataGridView1.DataSource = customReportDataTable;
                            SetDGVColumnProperties();
                        }));
                }
            }
            catch (Exception ee)
            {
                // Error path: cursor reset posted, message shown, form closed.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
            }
        }
        // GET PARTY OPENING BALANCE
        private decimal GetPartyBalance()
        {
            try
            {
                string whereClause = "";
                // This call clears _filterValues and refills it with customer, supplier and party
                // values only. They match the markers of the WHERE text it returns, which is why
                // the statement's own values must already be bound.
                string filter = GetPartyBalanceFilterString();
                if (!string.IsNullOrWhiteSpace(filter)) whereClause = " WHERE " + filter;

                string conString = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
                using (OleDbConnection con = new OleDbConnection(conString))
                {
                    // The balance query unions each customer's code prefixed "C_" and each
                    // supplier's code prefixed "S_", each with its stored balance positive when
                    // bl_typ1 is 'Debit' and negated otherwise. These prefixes match party_code in
                    // the statement table and the values the filter builders add.
                    string cmdTxt = _partyBalanceQuery + whereClause;
                    OleDbCommand cmd = new OleDbCommand(cmdTxt, con);
                    // Binds the party values in the order their markers appear in the WHERE text.
                    foreach (object filterValue in _filterValues)
                        cmd.Parameters.AddWithValue("?", filterValue);

                    DataTable dt = new DataTable();

                    using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    {
                        adp.Fill(dt);
                    }

                    // All matching balances are added. With no party filter the result covers
                    // every customer and supplier.
                    decimal balance = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Example: a customer at 1000 marked Debit and a supplier at 300 marked
                        // otherwise add up to 700.
                        balance += Convert.ToDecimal(dr["closing_balance"]);
                    }

                    return balance;
                }
            }
            catch (Exception ee)
            {
                // On failure the cursor reset is posted, the error is shown, Close is called, and
                // 0 is returned, so the caller would walk from a zero balance.
                this.BeginInvoke(
                    new Action(() =>
                    {
                        this.Cursor = Cursors.Default;
                    }));
                MessageBox.Show(ee.ToString());
                Close();
                return 0;
            }
        }
        // SET DGV COLUMN PROPERTIES
        private void SetDGVColumnProperties()
        {
            // Posted to the UI thread. It is called from inside the callback that set DataSource,
            // so the grid already holds the new table's columns.
            this.BeginInvoke(
                    new Action(() =>
                    {
                        try
                        {
                            // Column types come from the bound DataTable, and index i is used for
                            // both the table and the grid columns.
                            DataTable gridTable = dataGridView1.DataSource as DataTable;
                            int colCount = gridTable.Columns.Count;
                            for (int i = 0; i < colCount; i++)
                            {
                                // LEFT ALIGN ALL STRING TYPE COLUMNS
                                if (gridTable.Columns[i].DataType == typeof(string))
                                {
                                    // Text columns, including the debit note's text expiry, are
                                    // left-aligned.
                                    dataGridView1.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                }
                                // CENTER ALIGN ALL INTEGER TYPE COLUMNS
                                else if (gridTable.Columns[i].DataType == typeof(int))
                                {
                                    // Integer columns, such as order_by when still present, are
                                    // centred.
                                    dataGridView1.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                }
                                // RIGHT ALIGN ALL DECIMAL TYPE COLUMNS & SET FORMAT STRING
                                else if (gridTable.Columns[i].DataType == typeof(double) || gridTable.Columns[i].DataType == typeof(decimal))
                                {
                                    dataGridView1.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                    // "###0.00##" shows at least two and at most four decimals
                                    // with no thousands separator: 12.5 shows as 12.50, 3.14159 as
                                    // 3.1416 and 1234.5 as 1234.50.
                                    dataGridView1.Columns[i].DefaultCellStyle.Format = "###0.00##";
                                }
                                // CENTER ALIGN ALL DATETIME TYPE COLUMNS & SET FORMAT STRING
                                else if (gridTable.Columns[i].DataType == typeof(DateTime))
                                {
                                    dataGridView1.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                    // Dates show as day, short month and two-digit year.
                                    dataGridView1.Columns[i].DefaultCellStyle.Format = "dd-MMM-yy";
                                }
                            }
                            // Switching from DisplayedCells to None freezes the widths already
                            // sized, so they no longer change while scrolling; the export copies
                            // these widths.
                            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                            // This is the normal end of the wait cursor set in
                            // CustomReportViewUI_Shown.
                            this.Cursor = Cursors.Default;
                        }
                        catch (Exception ee)
                        {
                            // A styling failure still restores the cursor before the error is
                            // shown.
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(ee.ToString());
                        }
                    }));
        }
        //USED TO GET FILTER USER PARAMETER STRING
        private string GetFilterString()
        {
            try
            {
                // Each block below builds one parenthesised clause in currentFilter and adds it to
                // filters; the clauses are joined with AND at the end.
                string filterString = "";
                string currentFilter = "";
                List<string> filters = new List<string> { };
                // Cleared first so the list holds only the values for the markers of the string
                // returned by this call.
                _filterValues.Clear();

                //ADD GST INFO FILTER
                currentFilter = "";
                // The GSTIN column tested depends on the report type. An empty GSTIN means
                // unregistered. For a type not listed, or a RegUnreg value other than the two
                // tested, an empty clause is added, and it adds no text.
                if (!string.IsNullOrWhiteSpace(_userInput.FilterParameters.RegUnreg))
                {
                    if (_reportType == "SALE" || _reportType == "CREDITNOTECUST" || _reportType == "RECEIPT")
                    {
                        if (_userInput.FilterParameters.RegUnreg == "REGISTERED")
                            currentFilter = " (customer_gstin<>'')";
                        else if (_userInput.FilterParameters.RegUnreg == "UNREGISTERED")
                            currentFilter = " (customer_gstin='')";
                    }
                    else if (_reportType == "PURCHASE" || _reportType == "DEBITNOTESUPP" || _reportType == "PAYMENT")
                    {
                        if (_userInput.FilterParameters.RegUnreg == "REGISTERED")
                            currentFilter = " (supplier_gstin<>'')";
                        else if (_userInput.FilterParameters.RegUnreg == "UNREGISTERED")
                            currentFilter = " (supplier_gstin='')";
                    }
                    else if (_reportType == "PARTYSALEPURCH" || _reportType == "PARTYSTATEMENT")
                    {
                        if (_userInput.FilterParameters.RegUnreg == "REGISTERED")
                            currentFilter = " (party_gstin<>'')";
                        else if (_userInput.FilterParameters.RegUnreg == "UNREGISTERED")
                            currentFilter = " (party_gstin='')";
                    }
                    // The clause is added even when empty; an empty string changes nothing in the
                    // join.
                    filters.Add(currentFilter);
                }

                //ADD STATE/CENTRAL INFO FILTER
                currentFilter = "";
                if (!string.IsNullOrWhiteSpace(_userInput.FilterParameters.StateCentral))
                {
                    // STATE keeps rows whose tax_code is anything but 'C', and CENTRAL keeps only
                    // 'C'.
                    if (_userInput.FilterParameters.StateCentral == "STATE")
                        currentFilter = " (tax_code<>'C')";
                    else if (_userInput.FilterParameters.StateCentral == "CENTRAL")
                        currentFilter = " (tax_code='C')";
                    filters.Add(currentFilter);
                }

                //ADD CASH/CREDIT INFO FILTER
                currentFilter = "";
                if (!string.IsNullOrWhiteSpace(_userInput.FilterParameters.CashCredit))
                {
                    // The statement table has doc_type instead of bill_type. CASH keeps every row
                    // whose type is not 'CREDIT', so on the statement it also keeps notes typed
                    // 'DEBIT'.
                    if (_reportType == "PARTYSTATEMENT")
                    {
                        if (_userInput.FilterParameters.CashCredit == "CASH")
                            currentFilter = " (doc_type<>'CREDIT')";
                        else if (_userInput.FilterParameters.CashCredit == "CREDIT")
                            currentFilter = " (doc_type='CREDIT')";
                    }
                    else
                    {
                        // For the other reports, CASH keeps rows whose bill_type is not 'CREDIT'
                        // and CREDIT keeps the rest.
                        if (_userInput.FilterParameters.CashCredit == "CASH")
                            currentFilter = " (bill_type<>'CREDIT')";
                        else if (_userInput.FilterParameters.CashCredit == "CREDIT")
                            currentFilter = " (bill_type='CREDIT')";
                    }
                    filters.Add(currentFilter);
                }

                //ADD GST INFO FILTER
                currentFilter = "";
                // GST rates are written into the text as numbers, not as markers, so no value is
                // added to _filterValues. Rows with ids 5 and 12 give " (gst_rate=5 OR
                // gst_rate=12)".
                if (_userInput.FilterParameters.GSTRate != null && _userInput.FilterParameters.GSTRate.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.GSTRate.Rows)
                    {
                        // The first rate opens the parenthesis; later ones are joined with OR.
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (gst_rate=" + Convert.ToDecimal(dr["id"]);
                        else
                            currentFilter = currentFilter + " OR gst_rate=" + Convert.ToDecimal(dr["id"]);
                    }
                    // Closes the OR group so the final join can insert AND after it.
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD CUSTOMER INFO FILTER
                currentFilter = "";
                // One marker per selected customer, joined with OR.
                if (_userInput.FilterParameters.Customers != null && _userInput.FilterParameters.Customers.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Customers.Rows)
                    {
                        // The statement table keys parties as "C_" plus the customer code, so the
                        // value gets the same prefix.
                        if (_reportType == "PARTYSTATEMENT")
                        {
                            if (string.IsNullOrWhiteSpace(currentFilter))
                                currentFilter = " (party_code=?";
                            else
                                currentFilter = currentFilter + " OR party_code=?";
                            // A customer with id 104 is matched as C_104.
                            _filterValues.Add("C_" + Convert.ToString(dr["id"]));
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(currentFilter))
                                currentFilter = " (customer_code=?";
                            else
                                currentFilter = currentFilter + " OR customer_code=?";
                            // Other reports compare the plain customer code.
                            _filterValues.Add(Convert.ToString(dr["id"]));
                        }
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD SUPPLIER INFO FILTER
                currentFilter = "";
                // One marker per selected supplier, joined with OR.
                if (_userInput.FilterParameters.Suppliers != null && _userInput.FilterParameters.Suppliers.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Suppliers.Rows)
                    {
                        if (_reportType == "PARTYSTATEMENT")
                        {
                            if (string.IsNullOrWhiteSpace(currentFilter))
                                currentFilter = " (party_code=?";
                            else
                                currentFilter = currentFilter + " OR party_code=?";
                            // Suppliers carry the "S_" prefix in the statement table, so id 104
                            // becomes S_104 and stays distinct from a customer with the same code.
                            _filterValues.Add("S_" + Convert.ToString(dr["id"]));
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(currentFilter))
                                currentFilter = " (supplier_code=?";
                            else
                                currentFilter = currentFilter + " OR supplier_code=?";
                            // Other reports compare the plain supplier code.
                            _filterValues.Add(Convert.ToString(dr["id"]));
                        }
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD COMPANY INFO FILTER
                currentFilter = "";
                // Company codes are bound as strings, one marker each.
                if (_userInput.FilterParameters.Company != null && _userInput.FilterParameters.Company.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Company.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (company_code=?";
                        else
                            currentFilter = currentFilter + " OR company_code=?";
                        _filterValues.Add(Convert.ToString(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD REPRESENTATIVE INFO FILTER
                currentFilter = "";
                // Representative ids are bound as decimals, so each id must convert to a number or
                // the catch below abandons the whole filter.
                if (_userInput.FilterParameters.Representative != null && _userInput.FilterParameters.Representative.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Representative.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (representative_code=?";
                        else
                            currentFilter = currentFilter + " OR representative_code=?";
                        // The decimal value is bound to the representative_code marker in this
                        // position.
                        _filterValues.Add(Convert.ToDecimal(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD SALE SERIES INFO FILTER
                currentFilter = "";
                // Series are prefix matches: an id of "T" is bound as "T%" and matches every
                // bill_no that starts with T.
                if (_userInput.FilterParameters.SaleSeries != null && _userInput.FilterParameters.SaleSeries.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.SaleSeries.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (bill_no LIKE ?";
                        else
                            currentFilter = currentFilter + " OR bill_no LIKE ?";
                        // The trailing % is part of the bound value, not of the SQL text.
                        _filterValues.Add(Convert.ToString(dr["id"]) + "%");
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD PURCHASE SERIES INFO FILTER
                currentFilter = "";
                // Purchase series test receive_no, the entry number, with the same prefix match.
                if (_userInput.FilterParameters.PurchaseSeries != null && _userInput.FilterParameters.PurchaseSeries.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.PurchaseSeries.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (receive_no LIKE ?";
                        else
                            currentFilter = currentFilter + " OR receive_no LIKE ?";
                        // An id of "R" becomes "R%".
                        _filterValues.Add(Convert.ToString(dr["id"]) + "%");
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD PRODUCT INFO FILTER
                currentFilter = "";
                // Item codes are bound as strings, one marker each.
                if (_userInput.FilterParameters.Items != null && _userInput.FilterParameters.Items.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Items.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (item_code=?";
                        else
                            currentFilter = currentFilter + " OR item_code=?";
                        _filterValues.Add(Convert.ToString(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD HSN INFO FILTER
                currentFilter = "";
                // HSN ids are trimmed before binding, so stored padding in the id table does not
                // stop a match.
                if (_userInput.FilterParameters.HSN != null && _userInput.FilterParameters.HSN.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.HSN.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (hsn_code=?";
                        else
                            currentFilter = currentFilter + " OR hsn_code=?";
                        _filterValues.Add(Convert.ToString(dr["id"]).Trim());
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD SALES MANAGERS INFO FILTER
                currentFilter = "";
                // Sales manager ids are bound as decimals and must convert to numbers.
                if (_userInput.FilterParameters.SalesManager != null && _userInput.FilterParameters.SalesManager.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.SalesManager.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (sales_manager_code=?";
                        else
                            currentFilter = currentFilter + " OR sales_manager_code=?";
                        _filterValues.Add(Convert.ToDecimal(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD ITEM GROUP INFO FILTER
                currentFilter = "";
                // Item group ids are also bound as decimals.
                if (_userInput.FilterParameters.ItemGroup != null && _userInput.FilterParameters.ItemGroup.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.ItemGroup.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (group_code=?";
                        else
                            currentFilter = currentFilter + " OR group_code=?";
                        _filterValues.Add(Convert.ToDecimal(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD CUSTOMER AREA INFO FILTER
                currentFilter = "";
                // Customer areas are bound as strings.
                if (_userInput.FilterParameters.CustomerArea != null && _userInput.FilterParameters.CustomerArea.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.CustomerArea.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (customer_area=?";
                        else
                            currentFilter = currentFilter + " OR customer_area=?";
                        _filterValues.Add(Convert.ToString(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD SUPPLIER AREA INFO FILTER
                currentFilter = "";
                // Supplier areas are bound as strings.
                if (_userInput.FilterParameters.SupplierArea != null && _userInput.FilterParameters.SupplierArea.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.SupplierArea.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (supplier_area=?";
                        else
                            currentFilter = currentFilter + " OR supplier_area=?";
                        _filterValues.Add(Convert.ToString(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD PARTY INFO FILTER
                currentFilter = "";
                // Party names are matched on the nm1 value that the party tables carry as
                // party_nm1.
                if (_userInput.FilterParameters.Party != null && _userInput.FilterParameters.Party.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Party.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (party_nm1=?";
                        else
                            currentFilter = currentFilter + " OR party_nm1=?";
                        _filterValues.Add(Convert.ToString(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }


                //GET COMBINED FILTER STRING
                foreach (string filter in filters)
                {
                    // Each clause starts with " (" and ends with ")", so the plain join gives text
                    // like " (tax_code<>'C') (bill_type='CREDIT')".
                    filterString += filter;
                }
                // Replacing ") " with ") AND " puts AND between clauses, giving " (tax_code<>'C')
                // AND (bill_type='CREDIT')". The last clause has no following space, so nothing is
                // added after it.
                filterString = filterString.Replace(") ", ") AND ");

                return filterString;
            }
            catch (Exception ee)
            {
                // On failure the values are cleared and null is returned. The callers treat null
                // like empty, so the report then runs with no user filter.
                _filterValues.Clear();
                MessageBox.Show(ee.ToString());
                return null;
            }
        }
        // GET PARTY BALANCE FILTER STRING
        private string GetPartyBalanceFilterString()
        {
            try
            {
                // Builds only the party-related clauses, since the balance query has no date, type
                // or item columns.
                string filterString = "";
                string currentFilter = "";
                List<string> filters = new List<string> { };
                // Clearing here replaces the values GetFilterString left behind, so from now on
                // the list belongs to this string.
                _filterValues.Clear();

                //ADD CUSTOMER INFO FILTER
                currentFilter = "";
                // One marker per selected customer, joined with OR.
                if (_userInput.FilterParameters.Customers != null && _userInput.FilterParameters.Customers.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Customers.Rows)
                    {
                        // For the statement, customers are matched as "C_" plus their code, the
                        // same form the balance query produces.
                        if (_reportType == "PARTYSTATEMENT")
                        {
                            if (string.IsNullOrWhiteSpace(currentFilter))
                                currentFilter = " (party_code=?";
                            else
                                currentFilter = currentFilter + " OR party_code=?";
                            // Customer id 104 is bound as C_104.
                            _filterValues.Add("C_" + Convert.ToString(dr["id"]));
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(currentFilter))
                                currentFilter = " (customer_code=?";
                            else
                                currentFilter = currentFilter + " OR customer_code=?";
                            _filterValues.Add(Convert.ToString(dr["id"]));
                        }
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD SUPPLIER INFO FILTER
                currentFilter = "";
                // One marker per selected supplier, joined with OR.
                if (_userInput.FilterParameters.Suppliers != null && _userInput.FilterParameters.Suppliers.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Suppliers.Rows)
                    {
                        if (_reportType == "PARTYSTATEMENT")
                        {
                            if (string.IsNullOrWhiteSpace(currentFilter))
                                currentFilter = " (party_code=?";
                            else
                                currentFilter = currentFilter + " OR party_code=?";
                            // Supplier id 104 is bound as S_104.
                            _filterValues.Add("S_" + Convert.ToString(dr["id"]));
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(currentFilter))
                                currentFilter = " (supplier_code=?";
                            else
                                currentFilter = currentFilter + " OR supplier_code=?";
                            _filterValues.Add(Convert.ToString(dr["id"]));
                        }
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }

                //ADD PARTY INFO FILTER
                currentFilter = "";
                // party_nm1 exists in both halves of the balance union, so a party filter selects
                // both its customer and its supplier balance.
                if (_userInput.FilterParameters.Party != null && _userInput.FilterParameters.Party.Rows.Count > 0)
                {
                    foreach (DataRow dr in _userInput.FilterParameters.Party.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(currentFilter))
                            currentFilter = " (party_nm1=?";
                        else
                            currentFilter = currentFilter + " OR party_nm1=?";
                        _filterValues.Add(Convert.ToString(dr["id"]));
                    }
                    currentFilter = currentFilter + ")";
                    filters.Add(currentFilter);
                }


                //GET COMBINED FILTER STRING
                foreach (string filter in filters)
                {
                    // Clauses are concatenated and joined with AND in the same way as in
                    // GetFilterString.
                    filterString += filter;
                }
                filterString = filterString.Replace(") ", ") AND ");

                return filterString;
            }
            catch (Exception ee)
            {
                // On failure the values are cleared and null is returned; GetPartyBalance then
                // queries with no WHERE clause and sums every party.
                _filterValues.Clear();
                MessageBox.Show(ee.ToString());
                return null;
            }
        }
        // SET IT TRUE TO MAKE DGV FLICKER FREE
        public void DGVDoubleBuffered(DataGridView dgv, bool setting)
        {
            try
            {
                // DoubleBuffered is a protected property of Control, so it is reached through
                // reflection on the grid's runtime type.
                Type dgvType = dgv.GetType();
                // NonPublic together with Instance finds the protected property.
                System.Reflection.PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // Setting it to true makes the grid paint through an off-screen buffer; any
                // failure is ignored, and the grid just paints unbuffered.
                pi.SetValue(dgv, setting, null);
            }
            catch { }
        }
        // EXPORT REPORT TO EXCEL FILE, TO OPEN OR TO SEND BY MAIL
        private void ExportToExcel(DataTable reportDataTable, bool sendMail)
        {
            try
            {
                // Filled either from the dialog or from the fixed mail path below.
                string saveFileName = string.Empty;
                //SHOW SAVE FILE DIALOG
                SaveFileDialog sfdExcelSave = new SaveFileDialog();
                //SET FILE NAME
                if (!sendMail)
                {
                    // The save dialog is set up only for saving; in mail mode it is never shown.
                    sfdExcelSave.Title = "Save Excel File";
                    sfdExcelSave.CheckPathExists = true;
                    sfdExcelSave.DefaultExt = "xls";
                    sfdExcelSave.Filter = "Excel Files|*.xls*";
                    sfdExcelSave.RestoreDirectory = true;
                    sfdExcelSave.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    // Suggested name pattern: report name, "_", FromDate as yyyyMMdd, "-", ToDate
                    // as yyyyMMdd.
                    sfdExcelSave.FileName = _customReportName + "_" + _userInput.Period.FromDate.ToString("yyyyMMdd") + "-" + _userInput.Period.ToDate.ToString("yyyyMMdd");
                }

                // In mail mode the condition short-circuits and the dialog never opens. In save
                // mode, cancelling the dialog skips the whole export.
                if (sendMail || sfdExcelSave.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The save path is made absolute; the mail path is built on the Desktop from
                    // the firm name, report name and period.
                    if (!sendMail)
                        saveFileName = Path.GetFullPath(sfdExcelSave.FileName);
                    else
                        saveFileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + System.Text.RegularExpressions.Regex.Replace(Firm.FirmName, "[^0-9a-zA-Z]+", " ").Replace(" ", "_") + "_" + _customReportName + "_" + _userInput.Period.FromDate.ToString("yyyyMMdd") + "-" + _userInput.Period.ToDate.ToString("yyyyMMdd") + ".xls";
                    // An older file with the same name is removed before the new one is written.
                    if (File.Exists(saveFileName))
                        File.Delete(saveFileName);

                    ExcelDocument excelDoc = new ExcelDocument();
                    excelDoc.UserName = "ALTAVEX";
                    //SET ENCODING
                    excelDoc.CodePage = CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
                    //SET COLUMN LENGTH LIKE DATAGRIDVIEW COLUMN LENGTH
                    for (int i = 0; i <= 10; i++)
                    {
                        excelDoc.ColumnWidth(0, dataGridView1.Columns[0].Width);
                        // Rows 0 to 10 of the first three columns get a bold 11-point font for the
                        // title block.
                        excelDoc[i, 0].Font = new Font("Courier New", 11, FontStyle.Bold);
                        excelDoc[i, 1].Font = new Font("Courier New", 11, FontStyle.Bold);
                        excelDoc[i, 2].Font = new Font("Courier New", 11, FontStyle.Bold);
                    }
                    // SET EXCEL DOCUMENT TITLE
                    int rowPos = 0;
                    // The firm name cell at row 0, column 0 gets a larger 16-point font.
                    excelDoc[0, 0].Font = new Font("Courier New", 16, FontStyle.Bold);
                    // Title lines are written down column 0, and rowPos moves one row per line
                    // written.
                    excelDoc.Cell(rowPos++, 0).Value = Firm.FirmName;
                    excelDoc.Cell(rowPos++, 0).Value = "GSTIN: " + Firm.FirmGSTIN;
                    // Optional address and city lines are written only when present, so the blank
                    // line and the date move up when they are missing.
                    if (!string.IsNullOrWhiteSpace(Firm.FirmAddress1)) excelDoc.Cell(rowPos++, 0).Value = Firm.FirmAddress1;
                    if (!string.IsNullOrWhiteSpace(Firm.FirmAddress2)) excelDoc.Cell(rowPos++, 0).Value = Firm.FirmAddress2;
                    if (!string.IsNullOrWhiteSpace(Firm.FirmAddress3)) excelDoc.Cell(rowPos++, 0).Value = Firm.FirmAddress3;
                    if (!string.IsNullOrWhiteSpace(Firm.FirmCity)) excelDoc.Cell(rowPos++, 0).Value = Firm.FirmCity;
                    // Leaves one empty row between the firm block and the report details.
                    rowPos++;

                    excelDoc.Cell(rowPos++, 0).Value = "Date: " + DateTime.Today.ToString("dd-MMM-yyyy");
                    excelDoc.Cell(rowPos++, 0).Value = "Report Period: " + _userInput.Period.FromDate.ToString("dd-MMM-yyyy") + " - " + _userInput.Period.ToDate.ToString("dd-MMM-yyyy");
                    // Drops the first and last character of the filter heading, so "[CASH]" is
                    // written as CASH. With every optional line present the title ends on row 9,
                    // just above the header row.
                    excelDoc.Cell(rowPos++, 0).Value = string.IsNullOrWhiteSpace(_userInput.FilterHeading) ? "" : _userInput.FilterHeading.Substring(1, _userInput.FilterHeading.Length - 2);

                    // SET EXCEL DOCUMENT REPORT TITLE
                    int colPos = 0;
                    // One header cell per table column, in table order, with the width copied from
                    // the grid column of the same index.
                    foreach (DataColumn column in reportDataTable.Columns)
                    {
                        //SET COLUMN LENGTH LIKE DATAGRIDVIEW COLUMN LENGTH
                        excelDoc.ColumnWidth(colPos, dataGridView1.Columns[colPos].Width);
                        excelDoc[10, colPos].Font = new Font("Courier New", 10, FontStyle.Bold);
                        excelDoc[10, colPos].Alignment = ExcelExport.Alignment.Centered;
                        // Headers sit on row 10 in upper case.
                        excelDoc.Cell(10, colPos).Value = reportDataTable.Columns[colPos].ColumnName.ToUpper();
                        try
                        {
                            // Data fills rows 11 to Count + 10, so row Count + 10 is the last
                            // table row, where the totals row sits when one was added.
                            if (_sumRowAdded)
                                excelDoc[reportDataTable.Rows.Count + 10, colPos].Font = new Font("Courier New", 10, FontStyle.Bold);
                        }
                        catch { }
                        colPos++;
                    }

                    // ADD EXCEL DOCUMENT REPORT DATA ROW INFO
                    rowPos = 11;
                    // Rows are read from the DataTable itself, so a search filter on its
                    // DefaultView does not limit what is written.
                    int dgvColPos = 0;
                    foreach (DataRow row in reportDataTable.Rows)
                    {
                        dgvColPos = 0;
                        // The column count is taken from the grid and the values from the table by
                        // the same index.
                        while (dgvColPos < dataGridView1.Columns.Count)
                        {
                            try
                            {
                                // Dates are written as dd-MMM-yy text. A DBNull date, as in a
                                // totals row, fails the conversion, and the empty catch leaves
                                // that cell blank.
                                if (reportDataTable.Columns[dgvColPos].DataType == typeof(DateTime))
                                    excelDoc.Cell(rowPos, dgvColPos).Value = Convert.ToDateTime(row[dgvColPos]).ToString("dd-MMM-yy");
                                else
                                    excelDoc.Cell(rowPos, dgvColPos).Value = row[dgvColPos];
                            }
                            catch { }
                            dgvColPos++;
                        }
                        rowPos++;
                    }
                    //SAVE FILE
                    FileStream fileStream = new FileStream(saveFileName, FileMode.Create);
                    // Writes the whole sheet to the stream before it is closed.
                    excelDoc.Save(fileStream);
                    //CLOSE THE FILESTREAM
                    fileStream.Close();
                    // The export is done, so the wait cursor ends here before the file is opened
                    // or mailed.
                    this.Cursor = Cursors.Default;
                    //OPEN EXCEL FILE
                    if (sendMail)
                    {
                        // In mail mode the saved Desktop file is passed to the mail program.
                        StartEmailApp(saveFileName);
                    }
                    else
                    {
                        // In save mode the saved file path is handed to Process.Start.
                        Process.Start(saveFileName);
                    }
                }
            }
            catch (Exception ee)
            {
                // Any failure from the dialog to opening the file restores the cursor and shows
                // the error.
                this.Cursor = Cursors.Default;
                MessageBox.Show(ee.ToString());
            }
        }
        // SEND MAIL FILE
        private void StartEmailApp(string filePath)
        {
            try
            {
                // Passed as the third argument, and always empty here.
                string txnNo = "";
                // Starts an executable that lives in the program's main folder.
                ProcessStartInfo info = new ProcessStartInfo(ConnectionInfo.MainFolderPath + "\\ALTAVEXMail.exe");
                info.WindowStyle = ProcessWindowStyle.Normal;
                // Five quoted arguments in this order: the literal 1, the file path, the empty
                // txnNo, the firm name, and a text block made of "From:", the firm name and its
                // GSTIN on separate lines.
                info.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\"", 1, filePath, txnNo, Firm.FirmName, "From: " + Environment.NewLine + Firm.FirmName + Environment.NewLine + "GSTIN: " + Firm.FirmGSTIN);
                // Process.Start returns without waiting for the mail program.
                Process.Start(info);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.ToString());
            }
        }
        #endregion
        #region SEARCH
        // EVENT DESIGN TO SEARCH TEXT FROM DATAGRIDVIEW DATATABLE
        private void altavexTextBox_search_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke replaces the DefaultView's RowFilter, and the grid shows only the
            // matching rows. If there is no table yet, or the filter text is invalid, the
            // exception is ignored and the previous filter stays.
            try
            {
                //SET FILTER EXPRESSION
                (dataGridView1.DataSource as DataTable).DefaultView.RowFilter = GetGlobalFilterString();
            }
            catch { }
        }
        // COMBINE STRING TO SET ROWFILTER PARAMETER
        private string GetGlobalFilterString()
        {
            try
            {
                string filterOut = "";
                // The box forces upper case. DataTable comparisons follow CaseSensitive, which is
                // false unless set, so lower-case data still matches.
                string searchKey = altavexTextBox_search.Text.Trim();
                // Builds one test per grid column and joins them with OR, so a row stays visible
                // if any column matches.
                foreach (DataGridViewColumn column in dataGridView1.Columns)
                {
                    if (column.ValueType == typeof(string))
                    {
                        // Text columns use a contains test, with single quotes doubled so a key
                        // like O'NEIL stays inside the literal.
                        filterOut += string.Format("[{0}] LIKE '%{1}%'", column.Name, searchKey.Replace("'", "''")) + " OR ";
                    }
                    else if (column.ValueType == typeof(DateTime))
                    {
                        DateTime date;
                        // Dates are tested only when the key parses as a date. The range runs from
                        // the parsed time to one second before the next midnight, so a plain date
                        // key covers that whole day.
                        if (DateTime.TryParse(searchKey, out date))
                            filterOut += string.Format("([{0}] >= '{1}' AND [{0}] <= '{2}')", column.Name, date, date.Date.AddDays(1).AddSeconds(-1)) + " OR ";
                    }
                    else if (column.ValueType == typeof(decimal) || column.ValueType == typeof(int) || column.ValueType == typeof(long)
                        || column.ValueType == typeof(int) || column.ValueType == typeof(float) || column.ValueType == typeof(double))
                    {
                        // Number columns are tested only when the key is up to 16 digits with an
                        // optional 1 to 4 decimals. The key "12" then adds "[QTY] = 12", but "12a"
                        // adds no number test.
                        if (System.Text.RegularExpressions.Regex.Match(searchKey, @"^\d{1,16}(\.\d{1,4})?$").Success)
                            filterOut += string.Format("[{0}] = {1}", column.Name, searchKey) + " OR ";
                    }
                }
                // If no column produced a test, the empty string clears the filter and every row
                // shows.
                if (!string.IsNullOrWhiteSpace(filterOut))
                {
                    //REMOVE LAST ' OR ' TO FORM EXPRESSION
                    filterOut = filterOut.Substring(0, filterOut.Length - 4);
                }
                return filterOut;
            }
            catch
            {
                // Any failure returns an empty filter, which shows every row.
                return "";
            }
        }
        #endregion

        #region OWN COMPONENTS
        /// <summary>
        /// Declared here rather than in the designer part, but still created and laid out by
        /// InitializeComponent.
        /// </summary>
        private ALTAVEXHeadingBar altavexHeadingBar1;
        /// <summary>
        /// The report grid. Every report method binds its table here, and both the export and the
        /// search read it back.
        /// </summary>
        private DataGridView dataGridView1;
        #endregion OWN COMPONENTS
    }
}
