/*
 * Declares typed tables for reports and GST returns, and the adapters that fill them from FoxPro
 * tables over OleDb. Table classes pass name and type pairs to StockistDataTable, which adds the
 * columns in that order. Each adapter method builds its SQL from constants, string.Format
 * templates and appended clauses, then calls StockistTableAdapter.Fill. Fill clears the table,
 * lets a new connection serve that one call and binds the values to the ? markers by position, so
 * argument order must follow marker order in the finished string. Query columns with no declared
 * column are added by the fill, which GSTR9TableAdapter and ParameterDataTableAdapter rely on.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace JalsaVan
{
    /// <summary>
    /// The typed tables the reports and returns are filled into. Each declares the columns its
    /// adapter's queries return; a column that code adds itself is not declared.
    /// </summary>
    public partial class DataSetStockist : DataSet
    {
        /// <summary>A table whose columns are given as name and type pairs.</summary>
        public class StockistDataTable : DataTable
        {
            /// <summary>
            /// Walks the arguments two at a time, a name then its type. For example, ("a",
            /// typeof(string), "b", typeof(int)) adds a at i = 0 and b at i = 2, in that order. An
            /// odd count makes columns[i + 1] run past the end and throw. A name that is not a
            /// string, or a type that is not a Type, throws InvalidCastException, and a repeated
            /// name throws from Columns.Add.
            /// </summary>
            protected StockistDataTable(string tableName, params object[] columns) : base(tableName)
            {
                for (int i = 0; i < columns.Length; i += 2)
                    Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }

            /// <summary>
            /// Returns the row at that position in Rows, so code can write table[0] for the first
            /// row. A position outside 0 to Rows.Count - 1 throws from the row collection.
            /// </summary>
            public DataRow this[int index]
            {
                get { return Rows[index]; }
            }
        }

        /// <summary>The firm master row: one firm and year, with its data folder.</summary>
        public class FirmsDataTable : StockistDataTable
        {
            /// <summary>
            /// Names and order match FirmSelect in FirmsTableAdapter, so a column added to one
            /// needs adding to the other. estimate is the only bool column.
            /// </summary>
            public FirmsDataTable() : base("Firms",
                "firm_cd", typeof(string), "firm_nm", typeof(string), "firm_yr", typeof(string),
                "firm_gstin", typeof(string), "state_cd", typeof(string), "state_nm", typeof(string),
                "firm_city", typeof(string), "firm_pin", typeof(string), "firm_add1", typeof(string),
                "firm_add2", typeof(string), "firm_add3", typeof(string), "estimate", typeof(bool),
                "ei_user", typeof(string), "ei_pass", typeof(string), "data_dir", typeof(string))
            {
            }
        }

        /// <summary>Sale bill lines (tax bills T, S, R) with customer, item, company and representative.</summary>
        public class ItemWiseSalesDataTable : StockistDataTable
        {
            /// <summary>
            /// Every name here is an alias in ItemWiseSalesTableAdapter.SaleLines, so each of its
            /// queries fills all of them. The representative and sales manager codes are decimals.
            /// total_amt is sale_amt plus tot_hc, tot_hc2 and tot_cess.
            /// </summary>
            public ItemWiseSalesDataTable() : base("ItemWiseSales",
                "invoice_no", typeof(string), "invoice_date", typeof(DateTime), "invoice_type", typeof(string),
                "tax_code", typeof(string), "customer_code", typeof(string), "customer_name", typeof(string),
                "customer_gstin", typeof(string), "state_code", typeof(string), "state_name", typeof(string),
                "representative_code", typeof(decimal), "representative_name", typeof(string),
                "sales_manager_code", typeof(decimal), "sales_manager_name", typeof(string),
                "company_code", typeof(string), "company_name", typeof(string), "item_code", typeof(string),
                "item_name", typeof(string), "hsn_code", typeof(string), "qty", typeof(decimal), "rate", typeof(decimal),
                "taxable_amt", typeof(decimal), "gst_rate", typeof(decimal), "igst", typeof(decimal), "sgst", typeof(decimal),
                "cgst", typeof(decimal), "cess", typeof(decimal), "total_amt", typeof(decimal), "invoice_value", typeof(decimal))
            {
            }
        }

        /// <summary>Purchase bill lines (receipts T, R) with supplier and item.</summary>
        public class ItemWisePurchaseDataTable : StockistDataTable
        {
            /// <summary>
            /// Filled by ItemWisePurchaseTableAdapter.PurchaseLines. tax1_amt repeats the line's
            /// tot_hc whatever the tax code, and cess_amt repeats cess. item_gst_type carries the
            /// item's gstitem_cd, which the GSTR-9 purchase queries test against C and E.
            /// </summary>
            public ItemWisePurchaseDataTable() : base("ItemWisePurchase",
                "receive_no", typeof(string), "receive_date", typeof(DateTime), "bill_no", typeof(string),
                "bill_date", typeof(DateTime), "invoice_type", typeof(string), "tax_code", typeof(string),
                "supplier_code", typeof(string), "supplier_name", typeof(string), "supplier_gstin", typeof(string),
                "state_code", typeof(string), "state_name", typeof(string), "company_code", typeof(string),
                "item_code", typeof(string), "item_name", typeof(string), "hsn_code", typeof(string), "qty", typeof(decimal),
                "rate", typeof(decimal), "taxable_amt", typeof(decimal), "gst_rate", typeof(decimal), "igst", typeof(decimal),
                "sgst", typeof(decimal), "cgst", typeof(decimal), "cess", typeof(decimal), "total_amt", typeof(decimal),
                "invoice_value", typeof(decimal), "tax1_amt", typeof(decimal), "cess_amt", typeof(decimal), "item_gst_type", typeof(string))
            {
            }
        }

        /// <summary>Sale tax bills, one row a bill: taxable and nil-rated values and taxes.</summary>
        public class GSTSaleInvoicesDataTable : StockistDataTable
        {
            /// <summary>
            /// taxable_amt sums the bill's lines with a nonzero rate and nil_amt those at 0, so
            /// together they equal the sum of its line amounts. invoice_value is the bill's own
            /// net_amt1, not a sum.
            /// </summary>
            public GSTSaleInvoicesDataTable() : base("GSTSaleInvoices",
                "invoice_no", typeof(string), "invoice_date", typeof(DateTime), "invoice_type", typeof(string),
                "tax_code", typeof(string), "customer_code", typeof(string), "customer_name", typeof(string),
                "customer_gstin", typeof(string), "state_code", typeof(string), "state_name", typeof(string),
                "invoice_value", typeof(decimal), "taxable_amt", typeof(decimal), "nil_amt", typeof(decimal),
                "igst", typeof(decimal), "sgst", typeof(decimal), "cgst", typeof(decimal), "cess", typeof(decimal))
            {
            }
        }

        /// <summary>Sale tax bills, one row a bill and GST rate.</summary>
        public class GSTWiseSaleInvoicesDataTable : StockistDataTable
        {
            /// <summary>
            /// taxable_amount repeats taxable_amt. tax1_amt and cess_amt sum tot_hc and tot_cess
            /// whatever the tax code, so tax1_amt equals igst under code C and sgst otherwise.
            /// </summary>
            public GSTWiseSaleInvoicesDataTable() : base("GSTWiseSaleInvoices",
                "invoice_no", typeof(string), "invoice_date", typeof(DateTime), "tax_code", typeof(string),
                "customer_name", typeof(string), "customer_gstin", typeof(string), "state_code", typeof(string),
                "state_name", typeof(string), "invoice_value", typeof(decimal), "gst_rate", typeof(decimal),
                "taxable_amt", typeof(decimal), "igst", typeof(decimal), "sgst", typeof(decimal), "cgst", typeof(decimal),
                "cess", typeof(decimal), "taxable_amount", typeof(decimal), "tax1_amt", typeof(decimal), "cess_amt", typeof(decimal))
            {
            }
        }

        /// <summary>
        /// Credit and debit notes of registered customers or suppliers, one row a note and GST
        /// rate; dates as yyyymmdd text. tax1_amt is the SGST, or the IGST under tax code C;
        /// tax2_amt the CGST. The total queries fill note_value alone, the number list note_no.
        /// </summary>
        public class CrDrNoteDataTable : StockistDataTable
        {
            /// <summary>
            /// The rate queries produce every column here. pos joins the party's state code and
            /// state name with a hyphen. reason, pre_gst, supply_type, reverse_charge and
            /// app_tax_rate are constants written into the query, not stored values.
            /// </summary>
            public CrDrNoteDataTable() : base("CrDrNote",
                "note_no", typeof(string), "note_date", typeof(string), "note_type", typeof(string),
                "invoice_no", typeof(string), "invoice_date", typeof(string), "reason", typeof(string),
                "pre_gst", typeof(string), "tax_code", typeof(string), "party_code", typeof(string),
                "name", typeof(string), "gstin", typeof(string), "state_code", typeof(string), "pos", typeof(string),
                "supply_type", typeof(string), "reverse_charge", typeof(string), "note_value", typeof(decimal),
                "app_tax_rate", typeof(string), "gst_rate", typeof(decimal), "taxable_amt", typeof(decimal),
                "tax1_amt", typeof(decimal), "tax2_amt", typeof(decimal), "cess", typeof(decimal))
            {
            }
        }

        /// <summary>
        /// The GSTR-1 schedules of the sale tax bills. invoice_date is not declared: B2B reads it
        /// as yyyymmdd text, B2CL as a date.
        /// </summary>
        public class GSTR1ExcelDataTable : StockistDataTable
        {
            /// <summary>
            /// Each GSTR1ExcelTableAdapter query fills only its schedule's columns and leaves the
            /// rest DBNull. B2B fills the customer and invoice columns, B2CS type 'OE' and pos, the
            /// 0% queries customer_state_code and tax_code, and the HSN queries hsn through
            /// state_taxable.
            /// </summary>
            public GSTR1ExcelDataTable() : base("GSTR1Excel",
                "customer_gstin", typeof(string), "customer_name", typeof(string), "customer_state_code", typeof(string),
                "invoice_no", typeof(string), "invoice_value", typeof(decimal), "pos", typeof(string),
                "reverse_charge", typeof(string), "app_tax_rate", typeof(string), "invoice_type", typeof(string),
                "ecom_gstin", typeof(string), "type", typeof(string), "tax_code", typeof(string), "hsn", typeof(string),
                "description", typeof(string), "uqc", typeof(string), "total_qty", typeof(decimal), "total_value", typeof(decimal),
                "gst_rate", typeof(decimal), "taxable_amt", typeof(decimal), "igst", typeof(decimal), "sgst", typeof(decimal),
                "cgst", typeof(decimal), "cess", typeof(decimal), "central_taxable", typeof(decimal), "state_taxable", typeof(decimal))
            {
            }
        }

        /// <summary>Sale bills with what is received and what is due.</summary>
        public class DuesAndBalancesDataTable : StockistDataTable
        {
            /// <summary>
            /// From DuesAndBalancesTableAdapter.Dues. due_date is the bill date plus the customer's
            /// cr_days. overdue_days counts from due_date to the day the query runs, so it is
            /// negative while a bill is not yet due.
            /// </summary>
            public DuesAndBalancesDataTable() : base("DuesAndBalances",
                "invoice_no", typeof(string), "invoice_date", typeof(DateTime), "invoice_type", typeof(string),
                "tax_code", typeof(string), "customer_code", typeof(string), "customer_name", typeof(string),
                "customer_gstin", typeof(string), "representative_code", typeof(decimal), "representative_name", typeof(string),
                "sales_manager_code", typeof(decimal), "sales_manager_name", typeof(string), "invoice_value", typeof(decimal),
                "received_amt", typeof(decimal), "balance_amt", typeof(decimal), "due_date", typeof(DateTime),
                "overdue_days", typeof(int))
            {
            }
        }

        /// <summary>Purchases for GSTR-2: per bill and rate, nil-rated bills, HSN totals, the bills' total.</summary>
        public class GSTR2DataTable : StockistDataTable
        {
            /// <summary>
            /// Each GSTR2TableAdapter query clears and refills this table, so it holds one result
            /// at a time. That result is one of: the bill and rate rows, the nil rows (tax_code and
            /// taxable_amt only), the HSN rows, or the single purch_invoice_value total.
            /// </summary>
            public GSTR2DataTable() : base("GSTR2",
                "receive_no", typeof(string), "bill_no", typeof(string), "bill_date", typeof(DateTime),
                "supplier_name", typeof(string), "supplier_gstin", typeof(string), "state_code", typeof(string),
                "pos", typeof(string), "tax_code", typeof(string), "hsn_code", typeof(string), "qty", typeof(decimal),
                "gst_rate", typeof(decimal), "invoice_value", typeof(decimal), "taxable_amt", typeof(decimal),
                "igst", typeof(decimal), "sgst", typeof(decimal), "cgst", typeof(decimal), "cess", typeof(decimal),
                "purch_invoice_value", typeof(decimal))
            {
            }
        }

        /// <summary>
        /// Purchases from registered suppliers for a composition dealer's GSTR-4, one row a bill
        /// and rate; the total query fills purch_invoice_value alone.
        /// </summary>
        public class GSTR4_PurchaseDataTable : StockistDataTable
        {
            /// <summary>
            /// Rows come from GSTR4_PurchaseTableAdapter.RegisteredPurchases. There reverse_charge
            /// is always the constant 'N' and invoice_type the constant 'Regular'.
            /// </summary>
            public GSTR4_PurchaseDataTable() : base("GSTR4_Purchase",
                "supplier_gstin", typeof(string), "supplier_name", typeof(string), "purch_invoice_no", typeof(string),
                "purch_invoice_date", typeof(DateTime), "purch_invoice_value", typeof(decimal), "pos", typeof(string),
                "reverse_charge", typeof(string), "invoice_type", typeof(string), "gst_rate", typeof(decimal),
                "taxable_amt", typeof(decimal), "igst", typeof(decimal), "cgst", typeof(decimal), "sgst", typeof(decimal),
                "cess", typeof(decimal))
            {
            }
        }

        /// <summary>The same for the annual GSTR-4, in the columns of its 4A. B2B sheet (invoice_date dd-mm-yyyy; the sheet takes no reverse charge, invoice type or supply type).</summary>
        public class GSTR4_Annual_PurchaseDataTable : StockistDataTable
        {
            /// <summary>
            /// invoice_date is text here, so the dd-mm-yyyy string built by Fill_GSTR4_B2B goes in
            /// unchanged. pos holds the bare state code, and the query fills supply_type with an
            /// empty string.
            /// </summary>
            public GSTR4_Annual_PurchaseDataTable() : base("GSTR4_Annual_Purchase",
                "supplier_gstin", typeof(string), "purch_invoice_no", typeof(string), "invoice_date", typeof(string),
                "purch_invoice_value", typeof(decimal), "pos", typeof(string), "reverse_charge", typeof(string),
                "invoice_type", typeof(string), "supply_type", typeof(string), "gst_rate", typeof(decimal), "taxable_amt", typeof(decimal), "igst", typeof(decimal), "cgst", typeof(decimal),
                "sgst", typeof(decimal), "cess", typeof(decimal))
            {
            }
        }

        /// <summary>Purchases for the GSTR-2 workbook: B2B per bill and rate, nil-rated totals, HSN totals.</summary>
        public class GSTR2ExcelDataTable : StockistDataTable
        {
            /// <summary>
            /// Fill_GSTR2_B2B fills this from the GSTR-4 purchase query, with invoice_type
            /// rewritten into type and itc_eligibility. net_amt comes only from the HSN query
            /// without a rate. central_taxable and state_taxable come only from the rate-wise HSN
            /// query and the note queries.
            /// </summary>
            public GSTR2ExcelDataTable() : base("GSTR2Excel",
                "supplier_gstin", typeof(string), "supplier_name", typeof(string), "purch_invoice_no", typeof(string),
                "purch_invoice_date", typeof(DateTime), "purch_invoice_value", typeof(decimal), "pos", typeof(string),
                "reverse_charge", typeof(string), "type", typeof(string), "tax_code", typeof(string), "gst_rate", typeof(decimal),
                "taxable_amt", typeof(decimal), "igst", typeof(decimal), "cgst", typeof(decimal), "sgst", typeof(decimal),
                "cess", typeof(decimal), "itc_eligibility", typeof(string), "hsn", typeof(string), "description", typeof(string),
                "uqc", typeof(string), "total_qty", typeof(decimal), "net_amt", typeof(decimal),
                "central_taxable", typeof(decimal), "state_taxable", typeof(decimal))
            {
            }
        }

        /// <summary>Sales of a composition dealer: per rate, per day, or the turnover in total_value.</summary>
        public class GSTR4_SaleDataTable : StockistDataTable
        {
            /// <summary>
            /// FillBy_Period fills gst_rate and the totals, and Fill_DayWise fills invoice_date and
            /// the totals. The two turnover queries fill only total_value, which there holds summed
            /// sale_amt alone, with no taxes added.
            /// </summary>
            public GSTR4_SaleDataTable() : base("GSTR4_Sale",
                "invoice_date", typeof(DateTime), "gst_rate", typeof(decimal), "taxable_amt", typeof(decimal),
                "igst", typeof(decimal), "sgst", typeof(decimal), "cgst", typeof(decimal), "cess", typeof(decimal),
                "total_value", typeof(decimal))
            {
            }
        }

        /// <summary>The GSTINs of customers and suppliers; valid is 1 as read.</summary>
        public class GSTINDataTable : StockistDataTable
        {
            /// <summary>
            /// party_type is the text CUSTOMER or SUPPLIER set by the query, and it tells which
            /// master a party_code belongs to.
            /// </summary>
            public GSTINDataTable() : base("GSTIN",
                "party_type", typeof(string), "party_code", typeof(string), "party_name", typeof(string),
                "gstin", typeof(string), "valid", typeof(int))
            {
            }
        }

        /// <summary>The saved custom report designs: columns and filters each joined by "|".</summary>
        public class CustomReportsDataTable : StockistDataTable
        {
            /// <summary>
            /// grouped is the only bool column. rep_col1 to rep_col3 and filters are plain text,
            /// stored as CustomReportsTableAdapter.Insert receives them.
            /// </summary>
            public CustomReportsDataTable() : base("CustomReports",
                "rep_name", typeof(string), "rep_type", typeof(string), "rep_col1", typeof(string),
                "rep_col2", typeof(string), "rep_col3", typeof(string), "grouped", typeof(bool), "filters", typeof(string))
            {
            }
        }

        /// <summary>The states: code and name.</summary>
        public class StateNamesDataTable : StockistDataTable
        {
            public StateNamesDataTable() : base("StateNames", "state_code", typeof(string), "state_name", typeof(string))
            {
            }
        }

        /// <summary>The lines of sale invoices with their customer and items, for e-invoices.</summary>
        public class EInvoiceDataTable : StockistDataTable
        {
            /// <summary>
            /// Columns match the aliases of EInvoiceSelect. discount_amt already adds three line
            /// columns, and gst_rate adds the two rate columns. Depending on the bill's tax code,
            /// either igst or the cgst and sgst pair is 0.
            /// </summary>
            public EInvoiceDataTable() : base("EInvoice",
                "inv_no", typeof(string), "inv_dt", typeof(DateTime), "net_amt", typeof(decimal),
                "cus_nm", typeof(string), "cus_gstin", typeof(string), "cus_add1", typeof(string),
                "cus_add2", typeof(string), "cus_city", typeof(string), "cus_pin", typeof(string),
                "state_cd", typeof(string), "item_nm", typeof(string), "hsn_cd", typeof(string),
                "qty", typeof(decimal), "qty_free", typeof(decimal), "rate", typeof(decimal),
                "gross_amt", typeof(decimal), "discount_amt", typeof(decimal),
                "taxable_amt", typeof(decimal), "gst_rate", typeof(decimal), "igst", typeof(decimal),
                "cgst", typeof(decimal), "sgst", typeof(decimal), "cess_rate", typeof(decimal),
                "cess", typeof(decimal))
            {
            }
        }
    }
}

namespace JalsaVan.DataSetStockistTableAdapters
{
    /// <summary>
    /// What every adapter does: clears the table, runs its VFP SQL on the FoxPro database that a
    /// connection string of Properties.Settings names (ConnectionStringPharma5, the main folder,
    /// or ConnectionStringData, the firm's data folder) with the values bound to its ? markers in
    /// order, and fills the table.
    /// </summary>
    public abstract class StockistTableAdapter
    {
        /// <summary>
        /// Returns the number of rows the fill added, 0 when nothing matches. The columns survive
        /// the Clear and only the rows go, so a typed table keeps its schema and the fill adds any
        /// query column the table lacks.
        /// </summary>
        protected int Fill(DataTable dataTable, string connectionString, string sql, params object[] values)
        {
            // OleDbDataAdapter.Fill appends rows to a table with no primary key, and no table here
            // sets one. Without this Clear, a second call would add its rows after the old ones.
            dataTable.Clear();
            // The connection is not opened here. The data adapter opens a closed connection for
            // the fill and closes it again, and the using blocks dispose the connection and
            // adapter afterwards.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(Command(connection, sql, values)))
                return adapter.Fill(dataTable);
        }

        /// <summary>Runs a statement that changes the database, with the values bound to its ? markers.</summary>
        protected int Execute(string connectionString, string sql, params object[] values)
        {
            // Builds the command the same way as Fill and returns what ExecuteNonQuery returns.
            // The connection exists only for this one statement.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
                return Command(connection, sql, values).ExecuteNonQuery();
        }

        /// <summary>
        /// OleDb ignores parameter names and binds by position, so the i-th value goes to the i-th
        /// ? in sql. For example, with values (from, to, "C") and sql "... BETWEEN ? AND ? ... =
        /// ?", from and to fill the range and "C" the last marker.
        /// </summary>
        private static OleDbCommand Command(OleDbConnection connection, string sql, object[] values)
        {
            OleDbCommand command = new OleDbCommand(sql, connection);
            // AddWithValue takes each parameter's type from the value, so DateTime arguments bind
            // as dates, codes as strings and decimal codes as decimals.
            foreach (object value in values)
                command.Parameters.AddWithValue("?", value);
            return command;
        }

        /// <summary>
        /// Both read the settings on every access. Firm masters and custom reports use MainFolder;
        /// bills, party masters, states and parameter lists use DataFolder.
        /// </summary>
        protected static string MainFolder { get { return Properties.Settings.Default.ConnectionStringPharma5; } }
        protected static string DataFolder { get { return Properties.Settings.Default.ConnectionStringData; } }
    }

    public class FirmsTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Lists the columns in the order FirmsDataTable declares them. Both fill methods append
        /// their own clause to this text.
        /// </summary>
        private const string FirmSelect = "SELECT firm_cd, firm_nm, firm_yr, firm_gstin, state_cd, state_nm, firm_city, firm_pin, firm_add1, firm_add2, firm_add3, estimate, ei_user, ei_pass, data_dir FROM firm";

        /// <summary>
        /// Sorted by firm name, then year, so the years of one firm sit together.
        /// </summary>
        public int Fill(DataSetStockist.FirmsDataTable dataTable)
        {
            return Fill(dataTable, MainFolder,
                FirmSelect + " ORDER BY firm_nm, firm_yr");
        }

        /// <summary>
        /// The code binds to the single ? marker. A code with no firm row leaves the table empty
        /// and returns 0; a repeated firm_cd gives one row per match.
        /// </summary>
        public int FillByFirmCode(DataSetStockist.FirmsDataTable dataTable, string firmCode)
        {
            return Fill(dataTable, MainFolder,
                FirmSelect + " WHERE firm_cd = ?",
                firmCode);
        }
    }
}

namespace JalsaVan.DataSetStockistTableAdapters
{
    public class EInvoiceTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Ends with a space after the last join, so callers append "AND ..." directly. Inner joins
        /// to the customer and item masters drop a line whose customer or item has no master row.
        /// Tax follows the bill's tax_cd: under 'C', tot_hc is reported as igst and cgst and sgst
        /// are 0.00; otherwise tot_hc is sgst, tot_hc2 is cgst and igst is 0.00. For example,
        /// hc_per 6 and hc_per2 6 show gst_rate 12.
        /// </summary>
        private const string EInvoiceSelect = "SELECT fatr0101.inv_no, fatr0101.inv_dt, fatr0101.net_amt1 AS net_amt, fams0401.cus_nm, fams0401.cus_gstin, " +
            "fams0401.cus_add1, fams0401.cus_add2, fams0401.cus_city, fams0401.cus_pin, fams0401.state_cd, fams0301.item_nm, fams0301.hsn_cd, " +
            "fatr0102.qty_p AS qty, fatr0102.qty_fre AS qty_free, fatr0102.rate, fatr0102.tot_amt AS gross_amt, " +
            "fatr0102.tot_dis + fatr0102.tot_sche + fatr0102.tot_dis1 AS discount_amt, fatr0102.sale_amt AS taxable_amt, " +
            "fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00) AS igst, " +
            "IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00) AS cgst, IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00) AS sgst, " +
            "fatr0102.cess_per AS cess_rate, fatr0102.tot_cess AS cess " +
            "FROM fatr0101, fatr0102, fams0401, fams0301 WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd " +
            "AND fatr0102.item_cd = fams0301.item_cd ";

        /// <summary>One tax invoice (T, S, R), whatever its customer.</summary>
        public int FillByInvoiceNo(DataSetStockist.EInvoiceDataTable dataTable, string invoiceNo)
        {
            // Both the exact number and the T, S or R prefix test apply, so a number from another
            // series returns no rows even if it exists. invoiceNo fills the only marker.
            return Fill(dataTable, DataFolder, EInvoiceSelect + "AND fatr0101.inv_no = ? " +
                "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') ORDER BY fatr0101.inv_no", invoiceNo);
        }

        /// <summary>The tax invoices (T, S, R) of one date to customers with a GSTIN.</summary>
        public int FillByInvoiceDate(DataSetStockist.EInvoiceDataTable dataTable, DateTime invoiceDate)
        {
            // TRIM of a field holding only spaces gives '', so customers with a blank GSTIN are
            // left out. inv_dt must equal the bound date.
            return Fill(dataTable, DataFolder, EInvoiceSelect + "AND fatr0101.inv_dt = ? AND TRIM(fams0401.cus_gstin) <> '' " +
                "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') ORDER BY fatr0101.inv_no", invoiceDate);
        }
    }
}

namespace JalsaVan.DataSetStockistTableAdapters
{
    public class ItemWiseSalesTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Joins fatr0101 and fatr0102 on inv_no with six master tables using inner joins. A line
        /// whose customer, state, item, company, representative or manager has no master row
        /// therefore does not appear. Only numbers starting with T, S or R are read. The text ends
        /// with an inclusive BETWEEN ? AND ? on inv_dt and a space. So the two dates are the only
        /// markers, and every method here passes fromDate then toDate and appends literal clauses.
        /// </summary>
        private const string SaleLines = "SELECT fatr0101.inv_no AS invoice_no, fatr0101.inv_dt AS invoice_date, fatr0101.inv_tp AS invoice_type, fatr0101.tax_cd AS tax_code, " +
            "fatr0101.cus_cd AS customer_code, fams0401.cus_nm AS customer_name, fams0401.cus_gstin AS customer_gstin, fams0401.state_cd AS state_code, fams2101.state_nm AS state_name, " +
            "fatr0101.rep_cd AS representative_code, fams1801.rep_nm AS representative_name, fams1801.asr_cd AS sales_manager_code, fams1802.asr_nm AS sales_manager_name, " +
            "fams0301.com_cd AS company_code, fams0501.com_nm AS company_name, fatr0102.item_cd AS item_code, fams0301.item_nm AS item_name, fams0301.hsn_cd AS hsn_code, " +
            "fatr0102.qty_p AS qty, fatr0102.rate, fatr0102.sale_amt AS taxable_amt, fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, " +
            "IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00) AS igst, IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00) AS sgst, IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00) AS cgst, " +
            "fatr0102.tot_cess AS cess, fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 + fatr0102.tot_cess AS total_amt, fatr0101.net_amt1 AS invoice_value " +
            "FROM fatr0101, fatr0102, fams0401, fams2101, fams0301, fams0501, fams1801, fams1802 " +
            "WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd AND fams0401.state_cd = fams2101.state_cd AND fatr0102.item_cd = fams0301.item_cd " +
            "AND fams0301.com_cd = fams0501.com_cd AND fatr0101.rep_cd = fams1801.rep_cd AND fams1801.asr_cd = fams1802.asr_cd " +
            "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND fatr0101.inv_dt BETWEEN ? AND ? ";
        /// <summary>
        /// hc_per + hc_per2 is the gst_rate of the line, so this keeps any line whose sum is not
        /// zero: 9 + 9 passes and 0 + 0 does not.
        /// </summary>
        private const string Rated = "AND fatr0102.hc_per + fatr0102.hc_per2 <> 0 ";
        /// <summary>
        /// Has no leading AND and ends with a space, so it can follow "AND " or sit inside NOT ( ).
        /// A bill with a blank customer GSTIN, tax code C and net_amt1 300000 matches. The same
        /// bill at 250000 does not, because the test is strictly greater. A bill with any other tax
        /// code never matches.
        /// </summary>
        private const string B2CL = "TRIM(fams0401.cus_gstin) = '' AND fatr0101.tax_cd = 'C' AND fatr0101.net_amt1 > 250000 ";
        private const string ByBill = "ORDER BY invoice_date, invoice_no";

        public int FillByPeriod(DataSetStockist.ItemWiseSalesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, SaleLines + ByBill, fromDate, toDate);
        }

        /// <summary>
        /// Rated lines of customers whose GSTIN is not blank, whatever the bill's amount or tax
        /// code.
        /// </summary>
        public int Fill_ReturnWise_B2B(DataSetStockist.ItemWiseSalesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, SaleLines + Rated + "AND TRIM(fams0401.cus_gstin) <> '' " + ByBill, fromDate, toDate);
        }

        public int Fill_ReturnWise_B2CL(DataSetStockist.ItemWiseSalesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Rated lines of bills meeting B2CL, for example a tax code C bill over 250000 to a
            // customer with no GSTIN.
            return Fill(dataTable, DataFolder, SaleLines + Rated + "AND " + B2CL + ByBill, fromDate, toDate);
        }

        public int Fill_ReturnWise_B2CS(DataSetStockist.ItemWiseSalesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // The blank-GSTIN test is already true here, so NOT (...) leaves bills whose tax code
            // is not C or whose net_amt1 is at most 250000. With the B2B and B2CL methods, this
            // splits the rated lines of the period by customer GSTIN, tax code and bill value.
            return Fill(dataTable, DataFolder, SaleLines + Rated + "AND TRIM(fams0401.cus_gstin) = '' AND NOT (" + B2CL + ") " + ByBill, fromDate, toDate);
        }

        public int Fill_ReturnWise_Nil(DataSetStockist.ItemWiseSalesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Zero-rated lines of any customer. A bill with both rated and 0% lines shows its 0%
            // lines here and its rated lines through the rated methods.
            return Fill(dataTable, DataFolder, SaleLines + "AND fatr0102.hc_per + fatr0102.hc_per2 = 0 " + ByBill, fromDate, toDate);
        }

        public int FillBy_CompanyAndRep(DataSetStockist.ItemWiseSalesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Same rows as FillByPeriod, ordered by company, then representative, then item, so
            // each group's lines sit together.
            return Fill(dataTable, DataFolder, SaleLines + "ORDER BY company_name, representative_name, item_name", fromDate, toDate);
        }

        public int Fill_GSTSummary(DataSetStockist.ItemWiseSalesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Same rows, ordered by gst_rate first, so lines of one rate are adjacent.
            return Fill(dataTable, DataFolder, SaleLines + "ORDER BY gst_rate, invoice_date, invoice_no", fromDate, toDate);
        }
    }

    public class ItemWisePurchaseTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Reads fatr0401 rows whose trn_id is '07' with the fatr0402 lines of the same trn_id and
        /// rec_no, but only where rec_no starts with T or R. The date range tests recd_dt
        /// (receive_date), not bill_dt. Tax is split by fatr0401's tax_cd as in the sale queries,
        /// and rate is purc_rt.
        /// </summary>
        private const string PurchaseLines = "SELECT fatr0401.rec_no AS receive_no, fatr0401.recd_dt AS receive_date, fatr0401.bill_no, fatr0401.bill_dt AS bill_date, " +
            "fatr0401.inv_tp AS invoice_type, fatr0401.tax_cd AS tax_code, fatr0401.sup_cd AS supplier_code, fams0601.sup_nm AS supplier_name, fams0601.sup_gstin AS supplier_gstin, " +
            "fams0601.state_cd AS state_code, fams2101.state_nm AS state_name, fams0301.com_cd AS company_code, fatr0402.item_cd AS item_code, fams0301.item_nm AS item_name, " +
            "fams0301.hsn_cd AS hsn_code, fatr0402.qty_p AS qty, fatr0402.purc_rt AS rate, fatr0402.purc_amt AS taxable_amt, fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, " +
            "IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc, 0.00) AS igst, IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00) AS sgst, IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00) AS cgst, " +
            "fatr0402.tot_cess AS cess, fatr0402.purc_amt + fatr0402.tot_hc + fatr0402.tot_hc2 + fatr0402.tot_cess AS total_amt, fatr0401.net_amt1 AS invoice_value, " +
            "fatr0402.tot_hc AS tax1_amt, fatr0402.tot_cess AS cess_amt, fams0301.gstitem_cd AS item_gst_type " +
            "FROM fatr0401, fatr0402, fams0601, fams2101, fams0301 " +
            "WHERE fatr0401.trn_id = '07' AND fatr0402.trn_id = fatr0401.trn_id AND fatr0402.rec_no = fatr0401.rec_no AND fatr0401.sup_cd = fams0601.sup_cd " +
            "AND fams0601.state_cd = fams2101.state_cd AND fatr0402.item_cd = fams0301.item_cd AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%') " +
            "AND fatr0401.recd_dt BETWEEN ? AND ? ";

        public int FillByPeriod(DataSetStockist.ItemWisePurchaseDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, PurchaseLines + "ORDER BY receive_date, receive_no", fromDate, toDate);
        }

        public int Fill_GSTSummary(DataSetStockist.ItemWisePurchaseDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Same rows as FillByPeriod, sorted by gst_rate first.
            return Fill(dataTable, DataFolder, PurchaseLines + "ORDER BY gst_rate, receive_date, receive_no", fromDate, toDate);
        }
    }

    public class GSTSaleInvoicesTableAdapter : StockistTableAdapter
    {
        public int FillByPeriod(DataSetStockist.GSTSaleInvoicesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Groups the lines into one row per bill. Because net_amt1 is in the GROUP BY,
            // invoice_value is the bill's own total, not a sum. Each line's sale_amt goes to
            // taxable_amt or nil_amt according to its rate: lines of 1000 at 12 and 200 at 0 give
            // taxable_amt 1000 and nil_amt 200. Under tax code C a bill gets igst with sgst and
            // cgst at 0; under any other code igst is 0.
            return Fill(dataTable, DataFolder,
                "SELECT fatr0101.inv_no AS invoice_no, fatr0101.inv_dt AS invoice_date, fatr0101.inv_tp AS invoice_type, fatr0101.tax_cd AS tax_code, fatr0101.cus_cd AS customer_code, " +
                "fams0401.cus_nm AS customer_name, fams0401.cus_gstin AS customer_gstin, fams0401.state_cd AS state_code, fams2101.state_nm AS state_name, fatr0101.net_amt1 AS invoice_value, " +
                "SUM(IIF(fatr0102.hc_per + fatr0102.hc_per2 <> 0, fatr0102.sale_amt, 0.00)) AS taxable_amt, SUM(IIF(fatr0102.hc_per + fatr0102.hc_per2 = 0, fatr0102.sale_amt, 0.00)) AS nil_amt, " +
                "SUM(IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00)) AS sgst, " +
                "SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00)) AS cgst, SUM(fatr0102.tot_cess) AS cess " +
                "FROM fatr0101, fatr0102, fams0401, fams2101 WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd AND fams0401.state_cd = fams2101.state_cd " +
                "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND fatr0101.inv_dt BETWEEN ? AND ? " +
                "GROUP BY fatr0101.inv_no, fatr0101.inv_dt, fatr0101.inv_tp, fatr0101.tax_cd, fatr0101.cus_cd, fams0401.cus_nm, fams0401.cus_gstin, fams0401.state_cd, fams2101.state_nm, fatr0101.net_amt1 " +
                "ORDER BY invoice_date, invoice_no", fromDate, toDate);
        }
    }

    public class GSTWiseSaleInvoicesTableAdapter : StockistTableAdapter
    {
        public int FillByPeriod(DataSetStockist.GSTWiseSaleInvoicesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // One row per bill and gst_rate, grouped on the alias. invoice_value is the bill's
            // net_amt1 repeated on each of its rate rows. A bill of 1180 with lines at 5 and 12
            // gives two rows that both show 1180, so summing invoice_value over the rows counts
            // that bill twice.
            return Fill(dataTable, DataFolder,
                "SELECT fatr0101.inv_no AS invoice_no, fatr0101.inv_dt AS invoice_date, fatr0101.tax_cd AS tax_code, fams0401.cus_nm AS customer_name, fams0401.cus_gstin AS customer_gstin, " +
                "fams0401.state_cd AS state_code, fams2101.state_nm AS state_name, fatr0101.net_amt1 AS invoice_value, fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, " +
                "SUM(fatr0102.sale_amt) AS taxable_amt, SUM(IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00)) AS sgst, " +
                "SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00)) AS cgst, SUM(fatr0102.tot_cess) AS cess, " +
                "SUM(fatr0102.sale_amt) AS taxable_amount, SUM(fatr0102.tot_hc) AS tax1_amt, SUM(fatr0102.tot_cess) AS cess_amt " +
                "FROM fatr0101, fatr0102, fams0401, fams2101 WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd AND fams0401.state_cd = fams2101.state_cd " +
                "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND fatr0101.inv_dt BETWEEN ? AND ? " +
                "GROUP BY fatr0101.inv_no, fatr0101.inv_dt, fatr0101.tax_cd, fams0401.cus_nm, fams0401.cus_gstin, fams0401.state_cd, fams2101.state_nm, fatr0101.net_amt1, gst_rate " +
                "ORDER BY invoice_date, invoice_no, gst_rate", fromDate, toDate);
        }
    }

    public class GSTR1ExcelTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Starts at FROM, so each caller puts its own SELECT in front. It ends after the date
        /// range with a space, so the two dates are its only markers and Rated and other clauses
        /// can follow directly.
        /// </summary>
        private const string SaleBills = "FROM fatr0101, fatr0102, fams0401, fams2101 WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd " +
            "AND fams0401.state_cd = fams2101.state_cd AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') " +
            "AND fatr0101.inv_dt BETWEEN ? AND ? ";
        private const string Rated = "AND fatr0102.hc_per + fatr0102.hc_per2 <> 0 ";
        /// <summary>
        /// The same test as in ItemWiseSalesTableAdapter, but with no trailing space. Whatever
        /// follows it must begin with a space, as " GROUP BY" and ") GROUP BY" do.
        /// </summary>
        private const string B2CL = "TRIM(fams0401.cus_gstin) = '' AND fatr0101.tax_cd = 'C' AND fatr0101.net_amt1 > 250000";
        /// <summary>
        /// A template: string.Format puts the invoice_type text at '{0}' and leaves the date
        /// markers of SaleBills as ?. invoice_date is DTOS text. reverse_charge is 'N' on every
        /// row, and app_tax_rate and ecom_gstin are empty. Grouping by bill and gst_rate gives one
        /// row per bill and rate, each repeating the bill's invoice_value.
        /// </summary>
        private const string B2B = "SELECT fams0401.cus_gstin AS customer_gstin, fams0401.cus_nm AS customer_name, fatr0101.inv_no AS invoice_no, DTOS(fatr0101.inv_dt) AS invoice_date, " +
            "fatr0101.net_amt1 AS invoice_value, fams0401.state_cd + '-' + fams2101.state_nm AS pos, 'N' AS reverse_charge, '' AS app_tax_rate, '{0}' AS invoice_type, " +
            "'' AS ecom_gstin, fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, SUM(fatr0102.sale_amt) AS taxable_amt, SUM(fatr0102.tot_cess) AS cess " + SaleBills + Rated +
            "AND TRIM(fams0401.cus_gstin) <> '' GROUP BY fams0401.cus_gstin, fams0401.cus_nm, fatr0101.inv_no, fatr0101.inv_dt, fatr0101.net_amt1, fams0401.state_cd, fams2101.state_nm, gst_rate " +
            "ORDER BY invoice_no, gst_rate";
        /// <summary>0% lines of one kind (gstzero_cd N nil rated, E exempt, X non-GST).</summary>
        private const string ZeroRated = "SELECT fams0401.cus_gstin AS customer_gstin, fams0401.state_cd AS customer_state_code, fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, " +
            "SUM(fatr0102.sale_amt) AS taxable_amt, fatr0101.tax_cd AS tax_code, '' AS ecom_gstin " +
            "FROM fatr0101, fatr0102, fams0401, fams0301 WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd AND fatr0102.item_cd = fams0301.item_cd " +
            "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND fatr0101.inv_dt BETWEEN ? AND ? " +
            "AND fatr0102.hc_per + fatr0102.hc_per2 = 0 AND fams0301.gstzero_cd = '{0}' GROUP BY fams0401.cus_gstin, fams0401.state_cd, gst_rate, fatr0101.tax_cd";
        /// <summary>
        /// Sums the T, S and R bill lines of any customer and any rate by HSN and gst_rate.
        /// description and uqc are the same constants on every row, so only hsn and gst_rate split
        /// the groups. Quantity adds qty_p and qty_fre and negates lines whose goods_tp is 'R': 10
        /// and 2 give 12, or -12 on an R line, rounded to 4 places. central_taxable takes sale_amt
        /// of tax code C bills and state_taxable the rest, so the two add up to taxable_amt.
        /// </summary>
        private const string HSN = "SELECT TRIM(fams0301.hsn_cd) + '' AS hsn, '' AS description, 'PCS-PIECES' AS uqc, " +
            "ROUND(SUM(IIF(fatr0102.goods_tp = 'R', ((fatr0102.qty_p + fatr0102.qty_fre) * -1), (fatr0102.qty_p + fatr0102.qty_fre))), 4) AS total_qty, " +
            "SUM(fatr0102.sale_amt) AS taxable_amt, SUM(IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00)) AS sgst, " +
            "SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00)) AS cgst, SUM(fatr0102.tot_cess) AS cess, " +
            "SUM(fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 + fatr0102.tot_cess) AS total_value, fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, " +
            "SUM(IIF(fatr0101.tax_cd = 'C', fatr0102.sale_amt, 0.00)) AS central_taxable, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.sale_amt, 0.00)) AS state_taxable " +
            "FROM fatr0101, fatr0102, fams0301 WHERE fatr0102.item_cd = fams0301.item_cd AND fatr0102.inv_no = fatr0101.inv_no " +
            "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND fatr0101.inv_dt BETWEEN ? AND ? " +
            "GROUP BY hsn, description, uqc, gst_rate ORDER BY hsn, gst_rate";
        /// <summary>
        /// Notes by HSN and rate; {0} is the note kind (C, D), {1} the sign of the quantities and
        /// amounts (-1 for what reduces the bills), {2} the party table, {3} its code prefix (cus,
        /// sup), {4} the side (CUST, SUPP).
        /// </summary>
        internal const string NoteHSN = "SELECT TRIM(fams0301.hsn_cd) + '' AS hsn, '' AS description, 'PCS-PIECES' AS uqc, " +
            "ROUND(SUM(IIF(fatr1502.goods_tp = 'R', ((fatr1502.qty_p + fatr1502.qty_fre) * -1), (fatr1502.qty_p + fatr1502.qty_fre)) * {1}), 4) AS total_qty, " +
            "SUM((fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis) * {1}) AS taxable_amt, SUM(IIF(fatr1501.tax_cd = 'C', fatr1502.tot_tax, 0.00) * {1}) AS igst, " +
            "SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 0.00) * {1}) AS sgst, SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 0.00) * {1}) AS cgst, SUM(fatr1502.tot_cess * {1}) AS cess, " +
            "SUM((fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis + fatr1502.tot_tax + fatr1502.tot_tax2 + fatr1502.tot_cess) * {1}) AS total_value, " +
            "SUM(IIF(fatr1501.tax_cd = 'C', fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis, 0.00) * {1}) AS central_taxable, " +
            "SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis, 0.00) * {1}) AS state_taxable, " +
            "fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate FROM fams0301, fatr1501, fatr1502, {2} WHERE fatr1502.item_cd = fams0301.item_cd AND fatr1501.acc_no = fatr1502.acc_no " +
            "AND fatr1501.acc_cd = {2}.{3}_cd AND fatr1501.bill_tp = 'T' AND fatr1501.note_tp = 'Goods' AND LEFT(fatr1501.acc_no, 1) = '{0}' AND fatr1501.acc_tp = '{4}' " +
            "AND TRIM({2}.{3}_gstin) <> '' AND fatr1501.acc_dt BETWEEN ? AND ? GROUP BY hsn, description, uqc, gst_rate";

        /// <summary>
        /// Both B2B fills run the same query and differ only in the invoice_type text: 'Regular'
        /// here and 'Regular B2B' in the V2 method.
        /// </summary>
        public int Fill_GSTR1_B2B(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, string.Format(B2B, "Regular"), fromDate, toDate);
        }

        public int Fill_GSTR1_B2B_V2(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, string.Format(B2B, "Regular B2B"), fromDate, toDate);
        }

        public int Fill_GSTR1_B2CL(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Unlike B2B, invoice_date is the raw date column rather than DTOS text, and no
            // customer name or GSTIN is selected. Rows are per bill and rate for bills that meet
            // B2CL.
            return Fill(dataTable, DataFolder, "SELECT fatr0101.inv_no AS invoice_no, fatr0101.inv_dt AS invoice_date, fatr0101.net_amt1 AS invoice_value, " +
                "fams0401.state_cd + '-' + fams2101.state_nm AS pos, '' AS app_tax_rate, fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, SUM(fatr0102.sale_amt) AS taxable_amt, " +
                "SUM(fatr0102.tot_cess) AS cess, '' AS ecom_gstin " + SaleBills + Rated + "AND " + B2CL +
                " GROUP BY fatr0101.inv_no, fatr0101.inv_dt, fatr0101.net_amt1, fams0401.state_cd, fams2101.state_nm, gst_rate ORDER BY invoice_no, gst_rate", fromDate, toDate);
        }

        public int Fill_GSTR1_B2CS(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Rolls the B2CS lines up into one row per state and gst_rate, with type fixed at
            // 'OE'; no bill number survives the grouping.
            return Fill(dataTable, DataFolder, "SELECT 'OE' AS type, fams0401.state_cd + '-' + fams2101.state_nm AS pos, '' AS app_tax_rate, fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, " +
                "SUM(fatr0102.sale_amt) AS taxable_amt, SUM(fatr0102.tot_cess) AS cess, '' AS ecom_gstin " + SaleBills + Rated +
                "AND TRIM(fams0401.cus_gstin) = '' AND NOT (" + B2CL + ") GROUP BY fams0401.state_cd, fams2101.state_nm, gst_rate ORDER BY pos, gst_rate", fromDate, toDate);
        }

        public int Fill_GSTR1_Nil(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // N picks 0% lines of items whose gstzero_cd is N. Rows group by customer GSTIN, state
            // and tax code, so all customers of one state and tax code with a blank GSTIN share a
            // row.
            return Fill(dataTable, DataFolder, string.Format(ZeroRated, "N"), fromDate, toDate);
        }

        public int Fill_GSTR1_Exempt(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, string.Format(ZeroRated, "E"), fromDate, toDate);
        }

        public int Fill_GSTR1_NonGST(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // The exempt (E) and non-GST (X) fills use the same template. A 0% line whose item has
            // a gstzero_cd other than N, E or X appears in none of the three.
            return Fill(dataTable, DataFolder, string.Format(ZeroRated, "X"), fromDate, toDate);
        }

        /// <summary>Sales by HSN and GST rate.</summary>
        public int Fill_GSTR1_HSN(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, HSN, fromDate, toDate);
        }

        public int Fill_GSTR1_HSN_GSTWise(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Runs the HSN query unchanged, so its rows are the same as those of Fill_GSTR1_HSN.
            return Fill(dataTable, DataFolder, HSN, fromDate, toDate);
        }

        /// <summary>Credit notes of registered customers by HSN and rate, amounts negated.</summary>
        public int Fill_GSTR1_HSN_CN_Cust_GSTWise(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // With -1, a credit note's taxable value of 500 becomes -500, and every other amount
            // column is negated the same way. Quantities flip too, so an R line's -12 becomes +12.
            // Only goods notes against T bills of customers with a GSTIN count, and the two dates
            // are the template's only markers.
            return Fill(dataTable, DataFolder, string.Format(NoteHSN, "C", "-1", "fams0401", "cus", "CUST"), fromDate, toDate);
        }

        public int Fill_GSTR1_HSN_DN_Cust_GSTWise(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // With 1, customers' debit notes keep their sign, so their amounts add to the sales
            // totals.
            return Fill(dataTable, DataFolder, string.Format(NoteHSN, "D", "1", "fams0401", "cus", "CUST"), fromDate, toDate);
        }

        /// <summary>The bill numbers of one series (T0, S1, ...) in the period, in order.</summary>
        public int Fill_SaleInvoiceNoList(DataSetStockist.GSTR1ExcelDataTable dataTable, DateTime fromDate, DateTime toDate, string series)
        {
            // Three markers in order: the range, then the two-character series compared with
            // LEFT(inv_no, 2). Unlike the other queries here there is no T, S or R prefix test, so
            // the series alone chooses the bills.
            return Fill(dataTable, DataFolder, "SELECT inv_no AS invoice_no FROM fatr0101 WHERE inv_dt BETWEEN ? AND ? AND LEFT(inv_no, 2) = ? ORDER BY invoice_no",
                fromDate, toDate, series);
        }
    }

    public class CrDrNoteTableAdapter : StockistTableAdapter
    {
        /// <summary>Goods notes against tax bills (bill type T) of a party with a GSTIN, of one side (CUST, SUPP) and kind (C, D).</summary>
        private const string Notes = "FROM fatr1501, {1} WHERE fatr1501.acc_cd = {0}_cd AND fatr1501.bill_tp = 'T' AND fatr1501.note_tp = 'Goods' " +
            "AND TRIM({0}_gstin) <> '' AND fatr1501.acc_tp = ? AND LEFT(fatr1501.acc_no, 1) = ? AND fatr1501.acc_dt BETWEEN ? AND ? ";
        /// <summary>
        /// {0} is the party column prefix and {1} the party table; fams0401.cus, for example, gives
        /// fams0401.cus_cd and fams0401.cus_gstin. After formatting, the four markers are acc_tp,
        /// the note kind and the two dates, in that order. There is one row per note and rate.
        /// taxable_amt sums tot_amt + tot_exc + tot_fre - tot_dis, so 1000 + 0 + 50 - 100 gives
        /// 950. note_value repeats the note's net_amt1 on each rate row.
        /// </summary>
        private const string NoteRates = "SELECT fatr1501.acc_no AS note_no, DTOS(fatr1501.acc_dt) AS note_date, LEFT(fatr1501.acc_no, 1) AS note_type, fatr1501.bill_no AS invoice_no, " +
            "DTOS(fatr1501.bill_dt) AS invoice_date, '' AS reason, 'N' AS pre_gst, fatr1501.tax_cd AS tax_code, fatr1501.acc_cd AS party_code, {0}_nm AS name, {0}_gstin AS gstin, " +
            "{1}.state_cd AS state_code, {1}.state_cd + '-' + fams2101.state_nm AS pos, 'Regular B2B' AS supply_type, 'N' AS reverse_charge, fatr1501.net_amt1 AS note_value, " +
            "'' AS app_tax_rate, fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate, SUM(fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis) AS taxable_amt, " +
            "SUM(fatr1502.tot_tax) AS tax1_amt, SUM(fatr1502.tot_tax2) AS tax2_amt, SUM(fatr1502.tot_cess) AS cess " +
            "FROM fatr1501, fatr1502, {1}, fams2101 WHERE fatr1501.acc_no = fatr1502.acc_no AND fatr1501.acc_cd = {0}_cd AND {1}.state_cd = fams2101.state_cd " +
            "AND fatr1501.bill_tp = 'T' AND fatr1501.note_tp = 'Goods' AND TRIM({0}_gstin) <> '' AND fatr1501.acc_tp = ? AND LEFT(fatr1501.acc_no, 1) = ? " +
            "AND fatr1501.acc_dt BETWEEN ? AND ? GROUP BY fatr1501.acc_no, fatr1501.acc_dt, fatr1501.bill_no, fatr1501.bill_dt, fatr1501.tax_cd, fatr1501.acc_cd, " +
            "{0}_nm, {0}_gstin, {1}.state_cd, fams2101.state_nm, fatr1501.net_amt1, gst_rate ORDER BY note_date, note_no, gst_rate";
        /// <summary>
        /// static readonly rather than const, because string.Format runs when the class
        /// initializes. The customer and supplier texts differ only in table and column prefix.
        /// </summary>
        private static readonly string CustomerNotes = string.Format(NoteRates, "fams0401.cus", "fams0401");
        private static readonly string SupplierNotes = string.Format(NoteRates, "fams0601.sup", "fams0601");
        /// <summary>
        /// Reads only fatr1501 with the party table, so each note's net_amt1 is summed once however
        /// many lines it has. The same four markers as in the rate query apply.
        /// </summary>
        private static readonly string CustomerNoteTotal = "SELECT SUM(fatr1501.net_amt1) AS note_value " + string.Format(Notes, "fams0401.cus", "fams0401");
        private static readonly string SupplierNoteTotal = "SELECT SUM(fatr1501.net_amt1) AS note_value " + string.Format(Notes, "fams0601.sup", "fams0601");

        public int Fill_CreditNote_Cust(DataSetStockist.CrDrNoteDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Arguments follow the markers: side, kind, then the dates. CUST with C gives
            // customers' credit notes; CUST with D, in the next method, gives their debit notes.
            return Fill(dataTable, DataFolder, CustomerNotes, "CUST", "C", fromDate, toDate);
        }

        public int Fill_DebitNote_Cust(DataSetStockist.CrDrNoteDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, CustomerNotes, "CUST", "D", fromDate, toDate);
        }

        public int Fill_CreditNote_Supp(DataSetStockist.CrDrNoteDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // SUPP with C reads credit notes recorded against suppliers, joined to the fams0601
            // master and tested on sup_gstin.
            return Fill(dataTable, DataFolder, SupplierNotes, "SUPP", "C", fromDate, toDate);
        }

        public int Fill_DebitNote_Supp(DataSetStockist.CrDrNoteDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, SupplierNotes, "SUPP", "D", fromDate, toDate);
        }

        public int Fill_TotalCreditNoteValue_Cust(DataSetStockist.CrDrNoteDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, CustomerNoteTotal, "CUST", "C", fromDate, toDate);
        }

        public int Fill_TotalDebitNoteValue_Cust(DataSetStockist.CrDrNoteDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, CustomerNoteTotal, "CUST", "D", fromDate, toDate);
        }

        public int Fill_TotalDebitNoteValue_Supp(DataSetStockist.CrDrNoteDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, SupplierNoteTotal, "SUPP", "D", fromDate, toDate);
        }

        /// <summary>The numbers of the customers' credit notes, in order.</summary>
        public int Fill_CreditNoteNoList_Cust(DataSetStockist.CrDrNoteDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Notes ends with a space, so ORDER BY follows directly. Each note gives one row, with
            // only note_no filled.
            return Fill(dataTable, DataFolder, "SELECT fatr1501.acc_no AS note_no " + string.Format(Notes, "fams0401.cus", "fams0401") + "ORDER BY note_no",
                "CUST", "C", fromDate, toDate);
        }
    }

    public class DuesAndBalancesTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Reads fatr0101 without its lines, so each bill is one row. received_amt adds recd_amt1
        /// and recd_amt2, and balance_amt takes it from net_amt1: 1000 - (600 + 100) = 300.
        /// due_date adds cr_days to inv_dt, and overdue_days takes due_date from DATE(), today when
        /// the query runs. A bill 40 days old with cr_days 30 shows 10, and one 20 days old shows
        /// -10. Inner joins drop bills whose representative or manager row is missing.
        /// </summary>
        private const string Dues = "SELECT fatr0101.inv_no AS invoice_no, fatr0101.inv_dt AS invoice_date, fatr0101.inv_tp AS invoice_type, fatr0101.tax_cd AS tax_code, " +
            "fatr0101.cus_cd AS customer_code, fams0401.cus_nm AS customer_name, fams0401.cus_gstin AS customer_gstin, fatr0101.rep_cd AS representative_code, " +
            "fams1801.rep_nm AS representative_name, fams1801.asr_cd AS sales_manager_code, fams1802.asr_nm AS sales_manager_name, fatr0101.net_amt1 AS invoice_value, " +
            "fatr0101.recd_amt1 + fatr0101.recd_amt2 AS received_amt, fatr0101.net_amt1 - (fatr0101.recd_amt1 + fatr0101.recd_amt2) AS balance_amt, " +
            "fatr0101.inv_dt + fams0401.cr_days AS due_date, DATE() - (fatr0101.inv_dt + fams0401.cr_days) AS overdue_days " +
            "FROM fatr0101, fams0401, fams1801, fams1802 WHERE fatr0101.cus_cd = fams0401.cus_cd AND fatr0101.rep_cd = fams1801.rep_cd AND fams1801.asr_cd = fams1802.asr_cd " +
            "AND fatr0101.inv_dt BETWEEN ? AND ? ";
        /// <summary>
        /// Kept separate so Fill_RepWiseCustomerCollection_All can leave it out and read bills of
        /// every number series.
        /// </summary>
        private const string TaxBills = "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') ";
        private const string ByCustomer = "ORDER BY customer_name, invoice_date, invoice_no";

        public int Fill_Customer_Dues(DataSetStockist.DuesAndBalancesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, Dues + TaxBills + ByCustomer, fromDate, toDate);
        }

        /// <summary>With the estimate bills too.</summary>
        public int Fill_RepWiseCustomerCollection_All(DataSetStockist.DuesAndBalancesDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, Dues + ByCustomer, fromDate, toDate);
        }

        public int FillByRepresentative_Customer_Dues(DataSetStockist.DuesAndBalancesDataTable dataTable, DateTime fromDate, DateTime toDate, decimal representativeCode)
        {
            // The representative marker comes after the date range in the SQL, so
            // representativeCode is the third value.
            return Fill(dataTable, DataFolder, Dues + TaxBills + "AND fatr0101.rep_cd = ? " + ByCustomer, fromDate, toDate, representativeCode);
        }
    }

    public class GSTR2TableAdapter : StockistTableAdapter
    {
        /// <summary>Purchase bills of registered suppliers, one row a bill and rate.</summary>
        private const string RegisteredPurchases = "SELECT fatr0401.rec_no AS receive_no, fatr0401.bill_no, fatr0401.bill_dt AS bill_date, fams0601.sup_nm AS supplier_name, " +
            "fams0601.sup_gstin AS supplier_gstin, fams0601.state_cd AS state_code, fams0601.state_cd + '-' + fams2101.state_nm AS pos, fatr0401.tax_cd AS tax_code, " +
            "fatr0401.net_amt1 AS invoice_value, fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, SUM(fatr0402.purc_amt) AS taxable_amt, " +
            "SUM(IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00)) AS sgst, " +
            "SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00)) AS cgst, SUM(fatr0402.tot_cess) AS cess " +
            "FROM fatr0401, fatr0402, fams0601, fams2101 WHERE fatr0401.trn_id = '07' AND fatr0402.trn_id = fatr0401.trn_id AND fatr0402.rec_no = fatr0401.rec_no " +
            "AND fatr0401.sup_cd = fams0601.sup_cd AND fams0601.state_cd = fams2101.state_cd AND TRIM(fams0601.sup_gstin) <> '' " +
            "AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%') AND fatr0401.recd_dt BETWEEN ? AND ? " +
            "GROUP BY fatr0401.rec_no, fatr0401.bill_no, fatr0401.bill_dt, fams0601.sup_nm, fams0601.sup_gstin, fams0601.state_cd, fams2101.state_nm, fatr0401.tax_cd, fatr0401.net_amt1, gst_rate " +
            "ORDER BY bill_date, receive_no, gst_rate";
        /// <summary>The value of those bills, each counted once.</summary>
        internal const string RegisteredPurchasesValue = "SELECT SUM(fatr0401.net_amt1) AS purch_invoice_value FROM fatr0401, fams0601 " +
            "WHERE fatr0401.trn_id = '07' AND fatr0401.sup_cd = fams0601.sup_cd AND TRIM(fams0601.sup_gstin) <> '' " +
            "AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%') AND fatr0401.recd_dt BETWEEN ? AND ?";
        /// <summary>
        /// Starts at FROM, joins the item master for hsn_cd and ends with the two receipt-date
        /// markers. Unlike RegisteredPurchases it does not join the supplier master, so bills from
        /// suppliers without a GSTIN are included.
        /// </summary>
        private const string PurchaseLines = "FROM fatr0401, fatr0402, fams0301 WHERE fatr0401.trn_id = '07' AND fatr0402.trn_id = fatr0401.trn_id " +
            "AND fatr0402.rec_no = fatr0401.rec_no AND fatr0402.item_cd = fams0301.item_cd AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%') " +
            "AND fatr0401.recd_dt BETWEEN ? AND ? ";

        public int Fill_Purchase_3(DataSetStockist.GSTR2DataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // One row per bill and rate, with invoice_value repeated on each rate row. The bills'
            // total therefore comes from the next method, not from summing this column.
            return Fill(dataTable, DataFolder, RegisteredPurchases, fromDate, toDate);
        }

        public int Fill_Purchase_3_TotalInvoiceValue(DataSetStockist.GSTR2DataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // RegisteredPurchasesValue sums net_amt1 over fatr0401 rows without their lines, so
            // each bill counts once. The supplier, series and date tests are the same as for the
            // rate rows.
            return Fill(dataTable, DataFolder, RegisteredPurchasesValue, fromDate, toDate);
        }

        /// <summary>Nil-rated purchases, within the state and from other states.</summary>
        public int Fill_Purchase_Nil_7(DataSetStockist.GSTR2DataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // One row per tax_cd with the summed purc_amt of 0% lines, ordered by code.
            return Fill(dataTable, DataFolder, "SELECT fatr0401.tax_cd AS tax_code, SUM(fatr0402.purc_amt) AS taxable_amt " + PurchaseLines +
                "AND fatr0402.phc_per + fatr0402.phc_per2 = 0 GROUP BY fatr0401.tax_cd ORDER BY tax_code", fromDate, toDate);
        }

        /// <summary>Purchases by HSN and rate.</summary>
        public int Fill_HSN_13(DataSetStockist.GSTR2DataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // qty sums qty_p alone, unlike the Excel HSN queries, which add qty_fre. hsn_code is
            // the untrimmed item code.
            return Fill(dataTable, DataFolder, "SELECT fams0301.hsn_cd AS hsn_code, fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, SUM(fatr0402.qty_p) AS qty, " +
                "SUM(fatr0402.purc_amt) AS taxable_amt, SUM(IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00)) AS sgst, " +
                "SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00)) AS cgst, SUM(fatr0402.tot_cess) AS cess " + PurchaseLines +
                "GROUP BY fams0301.hsn_cd, gst_rate ORDER BY hsn_code, gst_rate", fromDate, toDate);
        }
    }

    public class GSTR4_PurchaseTableAdapter : StockistTableAdapter
    {
        /// <summary>Purchase bills of registered suppliers, one row a bill and rate.</summary>
        internal const string RegisteredPurchases = "SELECT fams0601.sup_gstin AS supplier_gstin, fams0601.sup_nm AS supplier_name, fatr0401.bill_no AS purch_invoice_no, " +
            "fatr0401.bill_dt AS purch_invoice_date, fatr0401.net_amt1 AS purch_invoice_value, fams0601.state_cd + '-' + fams2101.state_nm AS pos, 'N' AS reverse_charge, " +
            "'Regular' AS invoice_type, fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, SUM(fatr0402.purc_amt) AS taxable_amt, " +
            "SUM(IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00)) AS cgst, " +
            "SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00)) AS sgst, SUM(fatr0402.tot_cess) AS cess " +
            "FROM fatr0401, fatr0402, fams0601, fams2101 WHERE fatr0401.trn_id = '07' AND fatr0402.trn_id = fatr0401.trn_id AND fatr0402.rec_no = fatr0401.rec_no " +
            "AND fatr0401.sup_cd = fams0601.sup_cd AND fams0601.state_cd = fams2101.state_cd AND TRIM(fams0601.sup_gstin) <> '' " +
            "AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%') AND fatr0401.recd_dt BETWEEN ? AND ? " +
            "GROUP BY fams0601.sup_gstin, fams0601.sup_nm, fatr0401.bill_no, fatr0401.bill_dt, fatr0401.net_amt1, fams0601.state_cd, fams2101.state_nm, gst_rate " +
            "ORDER BY purch_invoice_date, purch_invoice_no, gst_rate";

        public int Fill_Purchase_4(DataSetStockist.GSTR4_PurchaseDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Reads RegisteredPurchases unchanged, as do Fill_GSTR9A_Purchase_B2B and
            // Fill_B2B_ExcelOfflineTool, so all three return the same rows for the same dates.
            return Fill(dataTable, DataFolder, RegisteredPurchases, fromDate, toDate);
        }

        public int Fill_Purchase_4_TotalInvoiceValue(DataSetStockist.GSTR4_PurchaseDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Uses the total of GSTR2TableAdapter, so the GSTR-4 and GSTR-2 bill totals agree for
            // the same dates; the one row fills only purch_invoice_value.
            return Fill(dataTable, DataFolder, GSTR2TableAdapter.RegisteredPurchasesValue, fromDate, toDate);
        }

        /// <summary>The purchases from registered suppliers of the annual GSTR-9A.</summary>
        public int Fill_GSTR9A_Purchase_B2B(DataSetStockist.GSTR4_PurchaseDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, RegisteredPurchases, fromDate, toDate);
        }

        /// <summary>The B2B rows of the GSTR-4 offline tool.</summary>
        public int Fill_B2B_ExcelOfflineTool(DataSetStockist.GSTR4_PurchaseDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, RegisteredPurchases, fromDate, toDate);
        }
    }

    public class GSTR4_Annual_PurchaseTableAdapter : StockistTableAdapter
    {
        public int Fill_GSTR4_B2B(DataSetStockist.GSTR4_Annual_PurchaseDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Rewrites DTOS's yyyymmdd as dd-mm-yyyy by taking the last two characters, then
            // characters 5 and 6, then the first four. pos is the bare state code, since there is
            // no state master join. Rows sort on the raw bill_dt, because sorting the text would
            // put day before month and year.
            return Fill(dataTable, DataFolder, "SELECT fams0601.sup_gstin AS supplier_gstin, fatr0401.bill_no AS purch_invoice_no, " +
                "RIGHT(DTOS(fatr0401.bill_dt), 2) + '-' + SUBSTR(DTOS(fatr0401.bill_dt), 5, 2) + '-' + LEFT(DTOS(fatr0401.bill_dt), 4) AS invoice_date, " +
                "fatr0401.net_amt1 AS purch_invoice_value, fams0601.state_cd AS pos, 'N' AS reverse_charge, 'Regular' AS invoice_type, '' AS supply_type, " +
                "fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, " +
                "SUM(fatr0402.purc_amt) AS taxable_amt, SUM(IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00)) AS cgst, " +
                "SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00)) AS sgst, SUM(fatr0402.tot_cess) AS cess " +
                "FROM fatr0401, fatr0402, fams0601 WHERE fatr0401.trn_id = '07' AND fatr0402.trn_id = fatr0401.trn_id AND fatr0402.rec_no = fatr0401.rec_no " +
                "AND fatr0401.sup_cd = fams0601.sup_cd AND TRIM(fams0601.sup_gstin) <> '' AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%') " +
                "AND fatr0401.recd_dt BETWEEN ? AND ? GROUP BY fams0601.sup_gstin, fatr0401.bill_no, fatr0401.bill_dt, fatr0401.net_amt1, fams0601.state_cd, gst_rate " +
                "ORDER BY fatr0401.bill_dt, purch_invoice_no, gst_rate", fromDate, toDate);
        }
    }

    public class GSTR2ExcelTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// The same text as GSTR2TableAdapter.PurchaseLines: all suppliers, T and R receipts, and
        /// the two receipt dates as markers.
        /// </summary>
        private const string PurchaseLines = "FROM fatr0401, fatr0402, fams0301 WHERE fatr0401.trn_id = '07' AND fatr0402.trn_id = fatr0401.trn_id " +
            "AND fatr0402.rec_no = fatr0401.rec_no AND fatr0402.item_cd = fams0301.item_cd AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%') " +
            "AND fatr0401.recd_dt BETWEEN ? AND ? ";

        public int Fill_GSTR2_B2B(DataSetStockist.GSTR2ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // Replace turns the constant invoice_type column into two, type 'Regular' and
            // itc_eligibility 'Inputs'. The searched text must match RegisteredPurchases exactly;
            // otherwise Replace changes nothing and the rows carry invoice_type instead.
            return Fill(dataTable, DataFolder, GSTR4_PurchaseTableAdapter.RegisteredPurchases.Replace("'Regular' AS invoice_type", "'Regular' AS type, 'Inputs' AS itc_eligibility"), fromDate, toDate);
        }

        /// <summary>Nil-rated purchases: their value by tax code.</summary>
        public int Fill_GSTR2_Nil(DataSetStockist.GSTR2ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // The 0% value goes into purch_invoice_value, one row per tax_cd, with no ORDER BY.
            return Fill(dataTable, DataFolder, "SELECT fatr0401.tax_cd AS tax_code, SUM(fatr0402.purc_amt) AS purch_invoice_value " + PurchaseLines +
                "AND fatr0402.phc_per + fatr0402.phc_per2 = 0 GROUP BY fatr0401.tax_cd", fromDate, toDate);
        }

        /// <summary>Purchases by HSN.</summary>
        public int Fill_GSTR2_HSN(DataSetStockist.GSTR2ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // One row per HSN across all rates. net_amt adds both taxes and cess to purc_amt,
            // total_qty includes qty_fre, and uqc and description are constants.
            return Fill(dataTable, DataFolder, "SELECT TRIM(fams0301.hsn_cd) + '' AS hsn, '' AS description, 'PCS-PIECES' AS uqc, SUM(fatr0402.qty_p + fatr0402.qty_fre) AS total_qty, " +
                "SUM(fatr0402.purc_amt + fatr0402.tot_hc + fatr0402.tot_hc2 + fatr0402.tot_cess) AS net_amt, SUM(fatr0402.purc_amt) AS taxable_amt, " +
                "SUM(IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00)) AS sgst, " +
                "SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00)) AS cgst, SUM(fatr0402.tot_cess) AS cess " + PurchaseLines +
                "GROUP BY hsn, description, uqc ORDER BY hsn", fromDate, toDate);
        }

        /// <summary>Purchases by HSN and rate, with the taxable value of the IGST and of the SGST bills.</summary>
        public int Fill_GSTR2_HSN_GSTWise(DataSetStockist.GSTR2ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // central_taxable sums purc_amt of tax code C bills and state_taxable the rest, so on
            // each row they add up to taxable_amt.
            return Fill(dataTable, DataFolder, "SELECT TRIM(fams0301.hsn_cd) + '' AS hsn, '' AS description, 'PCS-PIECES' AS uqc, SUM(fatr0402.qty_p + fatr0402.qty_fre) AS total_qty, " +
                "SUM(fatr0402.purc_amt) AS taxable_amt, SUM(IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00)) AS sgst, " +
                "SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00)) AS cgst, SUM(fatr0402.tot_cess) AS cess, fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, " +
                "SUM(IIF(fatr0401.tax_cd = 'C', fatr0402.purc_amt, 0.00)) AS central_taxable, SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.purc_amt, 0.00)) AS state_taxable " + PurchaseLines +
                "GROUP BY hsn, description, uqc, gst_rate ORDER BY hsn, gst_rate", fromDate, toDate);
        }

        /// <summary>Suppliers' credit notes by HSN and rate; they add to the purchases, as in the ITC of GSTR-9.</summary>
        public int Fill_GSTR2_HSN_CN_Supp_GSTWsie(DataSetStockist.GSTR2ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // With 1 the amounts keep their sign. fams0601, sup and SUPP point the template at
            // suppliers' notes, tested on sup_gstin.
            return Fill(dataTable, DataFolder, string.Format(GSTR1ExcelTableAdapter.NoteHSN, "C", "1", "fams0601", "sup", "SUPP"), fromDate, toDate);
        }

        /// <summary>Debit notes to suppliers by HSN and rate, amounts negated.</summary>
        public int Fill_GSTR2_HSN_DN_Supp_GSTWise(DataSetStockist.GSTR2ExcelDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // With -1, a debit note's taxable 500 becomes -500, which reduces the purchase HSN
            // totals.
            return Fill(dataTable, DataFolder, string.Format(GSTR1ExcelTableAdapter.NoteHSN, "D", "-1", "fams0601", "sup", "SUPP"), fromDate, toDate);
        }
    }

    public class GSTR4_SaleTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Has no customer or item join, so every T, S and R line counts, registered customer or
        /// not. It ends with the date markers and a space so GROUP BY can follow. total_value adds
        /// both taxes and cess to sale_amt.
        /// </summary>
        private const string SaleTotals = "SUM(fatr0102.sale_amt) AS taxable_amt, SUM(IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00)) AS igst, " +
            "SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00)) AS sgst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00)) AS cgst, SUM(fatr0102.tot_cess) AS cess, " +
            "SUM(fatr0102.sale_amt + fatr0102.tot_hc + fatr0102.tot_hc2 + fatr0102.tot_cess) AS total_value " +
            "FROM fatr0101, fatr0102 WHERE fatr0101.inv_no = fatr0102.inv_no AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') " +
            "AND fatr0101.inv_dt BETWEEN ? AND ? ";

        /// <summary>
        /// Sums sale_amt alone into total_value without grouping, so each turnover query gives one
        /// row; the trailing space lets the rate test follow.
        /// </summary>
        private const string Turnover = "SELECT SUM(fatr0102.sale_amt) AS total_value FROM fatr0101, fatr0102 WHERE fatr0101.inv_no = fatr0102.inv_no " +
            "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND fatr0101.inv_dt BETWEEN ? AND ? ";

        /// <summary>Sales by GST rate.</summary>
        public int FillBy_Period(DataSetStockist.GSTR4_SaleDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // One row per gst_rate carrying the SaleTotals sums.
            return Fill(dataTable, DataFolder, "SELECT fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, " + SaleTotals + "GROUP BY gst_rate ORDER BY gst_rate", fromDate, toDate);
        }

        /// <summary>The taxable (rated) turnover in total_value.</summary>
        public int Fill_TaxableTurnover(DataSetStockist.GSTR4_SaleDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, Turnover + "AND fatr0102.hc_per + fatr0102.hc_per2 <> 0", fromDate, toDate);
        }

        /// <summary>The 0% turnover in total_value.</summary>
        public int Fill_NonTaxableTurnover(DataSetStockist.GSTR4_SaleDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            return Fill(dataTable, DataFolder, Turnover + "AND fatr0102.hc_per + fatr0102.hc_per2 = 0", fromDate, toDate);
        }

        /// <summary>Sales by day.</summary>
        public int Fill_DayWise(DataSetStockist.GSTR4_SaleDataTable dataTable, DateTime fromDate, DateTime toDate)
        {
            // One row per bill date in the range; a day without bills has no row.
            return Fill(dataTable, DataFolder, "SELECT fatr0101.inv_dt AS invoice_date, " + SaleTotals + "GROUP BY fatr0101.inv_dt ORDER BY invoice_date", fromDate, toDate);
        }
    }

    /// <summary>
    /// The sections of the annual returns GSTR-9 and GSTR-9C, each by GST rate: sales of the tax
    /// bills to unregistered (4A) and registered (4B) customers, the notes of registered
    /// customers (4I credit, 4J debit), 0% sales by kind of item (5D exempt, 5E nil rated, 5F
    /// non-GST), purchases from registered suppliers by item GST type (6B_T inputs, 6B_C capital
    /// goods, 6B_E the type E), all rated sales (9C_9) and all rated purchases (9C_12).
    /// </summary>
    public class GSTR9TableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// The sale-line base of the GSTR-9 rate queries. It joins the customer and item masters so
        /// callers can test GSTIN and gstzero_cd, and ends with the two date markers. Tax is split
        /// by tax_cd as elsewhere.
        /// </summary>
        private const string Sales = "SELECT fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, SUM(fatr0102.sale_amt) AS taxable_amt, " +
            "SUM(IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00)) AS sgst, " +
            "SUM(IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00)) AS cgst, SUM(fatr0102.tot_cess) AS cess " +
            "FROM fatr0101, fatr0102, fams0401, fams0301 WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd AND fatr0102.item_cd = fams0301.item_cd " +
            "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') AND fatr0101.inv_dt BETWEEN ? AND ? ";
        private const string RatedSales = Sales + "AND fatr0102.hc_per + fatr0102.hc_per2 <> 0 ";
        /// <summary>
        /// Complete with its own GROUP BY. Its kind marker comes after the dates, so callers pass
        /// fromDate, toDate, then E, N or X.
        /// </summary>
        private const string ZeroRatedSales = Sales + "AND fatr0102.hc_per + fatr0102.hc_per2 = 0 AND fams0301.gstzero_cd = ? GROUP BY gst_rate";
        /// <summary>
        /// Here the note kind marker comes before the dates, so callers pass C or D first. Only
        /// rated goods notes against T bills of CUST parties with a GSTIN count. taxable_amt uses
        /// the tot_amt + tot_exc + tot_fre - tot_dis sum with no sign applied.
        /// </summary>
        private const string CustomerNotes = "SELECT fatr1502.tax_per + fatr1502.tax_per2 AS gst_rate, SUM(fatr1502.tot_amt + fatr1502.tot_exc + fatr1502.tot_fre - fatr1502.tot_dis) AS taxable_amt, " +
            "SUM(IIF(fatr1501.tax_cd = 'C', fatr1502.tot_tax, 0.00)) AS igst, SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax, 0.00)) AS sgst, " +
            "SUM(IIF(fatr1501.tax_cd <> 'C', fatr1502.tot_tax2, 0.00)) AS cgst, SUM(fatr1502.tot_cess) AS cess " +
            "FROM fatr1501, fatr1502, fams0401 WHERE fatr1501.acc_no = fatr1502.acc_no AND fatr1501.acc_cd = fams0401.cus_cd AND fatr1501.bill_tp = 'T' " +
            "AND fatr1501.note_tp = 'Goods' AND TRIM(fams0401.cus_gstin) <> '' AND fatr1501.acc_tp = 'CUST' AND LEFT(fatr1501.acc_no, 1) = ? " +
            "AND fatr1502.tax_per + fatr1502.tax_per2 <> 0 AND fatr1501.acc_dt BETWEEN ? AND ? GROUP BY gst_rate";
        /// <summary>
        /// Rated lines of T and R receipts from suppliers with a GSTIN, joined to items for
        /// gstitem_cd. Callers append their item-type test, if any, and GROUP BY.
        /// </summary>
        private const string RatedPurchases = "SELECT fatr0402.phc_per + fatr0402.phc_per2 AS gst_rate, SUM(fatr0402.purc_amt) AS taxable_amt, " +
            "SUM(IIF(fatr0401.tax_cd = 'C', fatr0402.tot_hc, 0.00)) AS igst, SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc, 0.00)) AS sgst, " +
            "SUM(IIF(fatr0401.tax_cd <> 'C', fatr0402.tot_hc2, 0.00)) AS cgst, SUM(fatr0402.tot_cess) AS cess " +
            "FROM fatr0401, fatr0402, fams0601, fams0301 WHERE fatr0401.trn_id = '07' AND fatr0402.trn_id = fatr0401.trn_id AND fatr0402.rec_no = fatr0401.rec_no " +
            "AND fatr0401.sup_cd = fams0601.sup_cd AND fatr0402.item_cd = fams0301.item_cd AND TRIM(fams0601.sup_gstin) <> '' " +
            "AND (fatr0401.rec_no LIKE 'T%' OR fatr0401.rec_no LIKE 'R%') AND fatr0402.phc_per + fatr0402.phc_per2 <> 0 AND fatr0401.recd_dt BETWEEN ? AND ? ";

        /// <summary>
        /// Fills a new untyped table, so its columns are exactly the query's: gst_rate,
        /// taxable_amt, igst, sgst, cgst and cess. Each call returns its own table, and the row
        /// count from Fill is not passed on.
        /// </summary>
        private DataTable GetData(string sql, params object[] values)
        {
            DataTable dataTable = new DataTable("GSTR9");
            Fill(dataTable, DataFolder, sql, values);
            return dataTable;
        }

        public DataTable GetData_GSTR9_4A(DateTime fromDate, DateTime toDate)
        {
            // Rated sales to customers with a blank GSTIN; 4B below takes the others. Both read
            // the rows that GSTR9C_9 returns unsplit.
            return GetData(RatedSales + "AND TRIM(fams0401.cus_gstin) = '' GROUP BY gst_rate", fromDate, toDate);
        }

        public DataTable GetData_GSTR9_4B(DateTime fromDate, DateTime toDate)
        {
            return GetData(RatedSales + "AND TRIM(fams0401.cus_gstin) <> '' GROUP BY gst_rate", fromDate, toDate);
        }

        public DataTable GetData_GSTR9_4I(DateTime fromDate, DateTime toDate)
        {
            return GetData(CustomerNotes, "C", fromDate, toDate);
        }

        public DataTable GetData_GSTR9_4J(DateTime fromDate, DateTime toDate)
        {
            return GetData(CustomerNotes, "D", fromDate, toDate);
        }

        public DataTable GetData_GSTR9_5D(DateTime fromDate, DateTime toDate)
        {
            // Dates first, then the item kind, matching the marker order of ZeroRatedSales.
            return GetData(ZeroRatedSales, fromDate, toDate, "E");
        }

        public DataTable GetData_GSTR9_5E(DateTime fromDate, DateTime toDate)
        {
            return GetData(ZeroRatedSales, fromDate, toDate, "N");
        }

        public DataTable GetData_GSTR9_5F(DateTime fromDate, DateTime toDate)
        {
            return GetData(ZeroRatedSales, fromDate, toDate, "X");
        }

        public DataTable GetData_GSTR9_6B_T(DateTime fromDate, DateTime toDate)
        {
            // Items whose gstitem_cd is neither C nor E, a blank code included; C and E are read
            // by the next two methods.
            return GetData(RatedPurchases + "AND fams0301.gstitem_cd NOT IN ('C', 'E') GROUP BY gst_rate", fromDate, toDate);
        }

        public DataTable GetData_GSTR9_6B_C(DateTime fromDate, DateTime toDate)
        {
            // Here the item type binds to the marker after the dates instead of being written into
            // the SQL.
            return GetData(RatedPurchases + "AND fams0301.gstitem_cd = ? GROUP BY gst_rate", fromDate, toDate, "C");
        }

        public DataTable GetData_GSTR9_6B_E(DateTime fromDate, DateTime toDate)
        {
            return GetData(RatedPurchases + "AND fams0301.gstitem_cd = ? GROUP BY gst_rate", fromDate, toDate, "E");
        }

        public DataTable GetData_GSTR9C_9(DateTime fromDate, DateTime toDate)
        {
            // All rated sales by rate, whether the customer is registered or not.
            return GetData(RatedSales + "GROUP BY gst_rate", fromDate, toDate);
        }

        public DataTable GetData_GSTR9C_12(DateTime fromDate, DateTime toDate)
        {
            return GetData(RatedPurchases + "GROUP BY gst_rate", fromDate, toDate);
        }
    }

    /// <summary>The custom report designs, kept in the firm master's folder for every firm.</summary>
    public class CustomReportsTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Sorted by rep_name. The table is cleared first, so a refill after Insert shows the new
        /// design in its place.
        /// </summary>
        public int Fill(DataSetStockist.CustomReportsDataTable dataTable)
        {
            return Fill(dataTable, MainFolder, "SELECT rep_name, rep_type, rep_col1, rep_col2, rep_col3, grouped, filters FROM custrep ORDER BY rep_name");
        }

        public int Insert(string name, string type, string columns1, string columns2, string columns3, bool grouped, string filters)
        {
            // Seven markers in column order take the values in the same order, and grouped binds
            // as a bool. Nothing here checks for an existing rep_name, so a second insert under
            // the same name adds another row unless the database refuses it.
            return Execute(MainFolder, "INSERT INTO custrep (rep_name, rep_type, rep_col1, rep_col2, rep_col3, grouped, filters) VALUES (?, ?, ?, ?, ?, ?, ?)",
                name, type, columns1, columns2, columns3, grouped, filters);
        }
    }

    public class StateNamesTableAdapter : StockistTableAdapter
    {
        public int Fill(DataSetStockist.StateNamesDataTable dataTable)
        {
            // Reads fams2101 from the firm's data folder, sorted by name rather than by code.
            return Fill(dataTable, DataFolder, "SELECT state_cd AS state_code, state_nm AS state_name FROM fams2101 ORDER BY state_name");
        }
    }

    public class GSTINTableAdapter : StockistTableAdapter
    {
        /// <summary>Every customer and supplier that has a GSTIN.</summary>
        public int Fill(DataSetStockist.GSTINDataTable dataTable)
        {
            // UNION ALL keeps both rows when one party appears in both masters. Ordering by
            // party_type puts all customers before suppliers, because CUSTOMER sorts before
            // SUPPLIER, and then sorts by name.
            return Fill(dataTable, DataFolder,
                "SELECT 'CUSTOMER' AS party_type, cus_cd AS party_code, cus_nm AS party_name, cus_gstin AS gstin, 1 AS valid FROM fams0401 WHERE TRIM(cus_gstin) <> '' " +
                "UNION ALL SELECT 'SUPPLIER' AS party_type, sup_cd AS party_code, sup_nm AS party_name, sup_gstin AS gstin, 1 AS valid FROM fams0601 WHERE TRIM(sup_gstin) <> '' " +
                "ORDER BY party_type, party_name");
        }
    }
}

namespace JalsaVan.DataSetStockistTableAdapters
{
    /// <summary>
    /// The master data a report parameter is picked from, in the column order the pick grid
    /// (SearchAndSelectDGV) shows: name, selected (false), and id, which it hides. A party's id is
    /// its short name (nm1), which the custom party reports compare.
    /// </summary>
    public class ParameterDataTableAdapter : StockistTableAdapter
    {
        /// <summary>
        /// Every query returns name, then id, and has no ORDER BY, because Fill appends " ORDER BY
        /// name" after any WHERE. GST_RATE shows gst_per as text: STR(18, 6, 2) gives " 18.00" and
        /// TRIM leaves "18.00", with DISTINCT keeping one row per value. SALE_SERIES lists the
        /// first two characters of the bill numbers and PURCHASE_SERIES the first one, each once.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<ReportParameterType, string> Masters = new System.Collections.Generic.Dictionary<ReportParameterType, string>
        {
            { ReportParameterType.CUSTOMER, "SELECT cus_nm AS name, cus_cd AS id FROM fams0401" },
            { ReportParameterType.SUPPLIER, "SELECT sup_nm AS name, sup_cd AS id FROM fams0601" },
            { ReportParameterType.COMPANY, "SELECT com_nm AS name, com_cd AS id FROM fams0501" },
            { ReportParameterType.GST_RATE, "SELECT DISTINCT TRIM(STR(gst_per, 6, 2)) AS name, gst_per AS id FROM fams0301" },
            { ReportParameterType.HSN, "SELECT DISTINCT hsn_cd AS name, hsn_cd AS id FROM fams0301 WHERE TRIM(hsn_cd) <> ''" },
            { ReportParameterType.ITEMS, "SELECT item_nm AS name, item_cd AS id FROM fams0301" },
            { ReportParameterType.REPRESENTATIVE, "SELECT rep_nm AS name, rep_cd AS id FROM fams1801" },
            { ReportParameterType.SALES_MANAGER, "SELECT asr_nm AS name, asr_cd AS id FROM fams1802" },
            { ReportParameterType.SALE_SERIES, "SELECT DISTINCT LEFT(inv_no, 2) AS name, LEFT(inv_no, 2) AS id FROM fatr0101" },
            { ReportParameterType.PURCHASE_SERIES, "SELECT DISTINCT LEFT(rec_no, 1) AS name, LEFT(rec_no, 1) AS id FROM fatr0401 WHERE trn_id = '07'" },
            { ReportParameterType.ITEM_GROUP, "SELECT DISTINCT TRIM(STR(group_cd)) AS name, group_cd AS id FROM fams0301" },
            { ReportParameterType.CUSTOMER_AREA, "SELECT DISTINCT cus_area AS name, cus_area AS id FROM fams0401 WHERE TRIM(cus_area) <> ''" },
            { ReportParameterType.SUPPLIER_AREA, "SELECT DISTINCT sup_area AS name, sup_area AS id FROM fams0601 WHERE TRIM(sup_area) <> ''" },
            { ReportParameterType.PARTY, "SELECT cus_nm AS name, cus_nm1 AS id FROM fams0401 UNION ALL SELECT sup_nm AS name, sup_nm1 AS id FROM fams0601" }
        };

        /// <summary>The documents of an e-way bill's supply type in a period: name is the number and the party.</summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> Documents = new System.Collections.Generic.Dictionary<string, string>
        {
            { "SALE", "SELECT fatr0101.inv_no + '   ' + fams0401.cus_nm AS name, fatr0101.inv_no AS id FROM fatr0101, fams0401 WHERE fatr0101.cus_cd = fams0401.cus_cd AND fatr0101.inv_dt BETWEEN ? AND ?" },
            { "PURCHASE", "SELECT fatr0401.rec_no + '   ' + fatr0401.bill_no + '   ' + fams0601.sup_nm AS name, fatr0401.rec_no AS id FROM fatr0401, fams0601 " +
                "WHERE fatr0401.trn_id = '07' AND fatr0401.sup_cd = fams0601.sup_cd AND fatr0401.recd_dt BETWEEN ? AND ?" },
            { "SALES RETURN (CREDIT NOTE)", "SELECT fatr1501.acc_no + '   ' + fams0401.cus_nm AS name, fatr1501.acc_no AS id FROM fatr1501, fams0401 " +
                "WHERE fatr1501.acc_cd = fams0401.cus_cd AND fatr1501.acc_tp = 'CUST' AND LEFT(fatr1501.acc_no, 1) = 'C' AND fatr1501.acc_dt BETWEEN ? AND ?" },
            { "PURCHASE RETURN (DEBIT NOTE)", "SELECT fatr1501.acc_no + '   ' + fams0601.sup_nm AS name, fatr1501.acc_no AS id FROM fatr1501, fams0601 " +
                "WHERE fatr1501.acc_cd = fams0601.sup_cd AND fatr1501.acc_tp = 'SUPP' AND LEFT(fatr1501.acc_no, 1) = 'D' AND fatr1501.acc_dt BETWEEN ? AND ?" }
        };

        public int Fill(DataTable dataTable, ReportParameterType type)
        {
            // The fill runs first and WithSelected second. The name and id columns exist only
            // after the fill, so inserting selected at position 1 then gives name, selected, id. A
            // type with no entry in Masters throws KeyNotFoundException before any query runs.
            return WithSelected(dataTable, Fill(dataTable, DataFolder, Masters[type] + " ORDER BY name"));
        }

        public int FillDocuments(DataTable dataTable, string supplyType, DateTime fromDate, DateTime toDate)
        {
            // supplyType is upper-cased before the lookup, so 'Sale' finds SALE. A null supplyType
            // throws NullReferenceException, and text that is not a key throws
            // KeyNotFoundException. The dates fill the period markers of the chosen query.
            return WithSelected(dataTable, Fill(dataTable, DataFolder, Documents[supplyType.ToUpper()] + " ORDER BY name", fromDate, toDate));
        }

        /// <summary>
        /// Adds selected as the second column, sets it to false in every row and returns the row
        /// count it was given. Columns.Add throws DuplicateNameException if the table already has a
        /// selected column, so each call needs a table that has not been through WithSelected
        /// before.
        /// </summary>
        private static int WithSelected(DataTable dataTable, int rows)
        {
            dataTable.Columns.Add("selected", typeof(bool)).SetOrdinal(1);
            foreach (DataRow row in dataTable.Rows)
                row["selected"] = false;
            return rows;
        }
    }
}
