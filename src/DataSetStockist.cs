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
            protected StockistDataTable(string tableName, params object[] columns) : base(tableName)
            {
                for (int i = 0; i < columns.Length; i += 2)
                    Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
        }

        /// <summary>The firm master row: one firm and year, with its data folder.</summary>
        public class FirmsDataTable : StockistDataTable
        {
            public FirmsDataTable() : base("Firms",
                "firm_cd", typeof(string), "firm_nm", typeof(string), "firm_yr", typeof(string),
                "firm_gstin", typeof(string), "state_cd", typeof(string), "state_nm", typeof(string),
                "firm_city", typeof(string), "firm_pin", typeof(string), "firm_add1", typeof(string),
                "firm_add2", typeof(string), "firm_add3", typeof(string), "estimate", typeof(bool),
                "ei_user", typeof(string), "ei_pass", typeof(string), "data_dir", typeof(string))
            {
            }
        }

        /// <summary>The lines of sale invoices with their customer and items, for e-invoices.</summary>
        public class EInvoiceDataTable : StockistDataTable
        {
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
        protected int Fill(DataTable dataTable, string connectionString, string sql, params object[] values)
        {
            dataTable.Clear();
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                OleDbCommand command = new OleDbCommand(sql, connection);
                foreach (object value in values)
                    command.Parameters.AddWithValue("?", value);
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(command))
                    return adapter.Fill(dataTable);
            }
        }

        protected static string MainFolder { get { return Properties.Settings.Default.ConnectionStringPharma5; } }
        protected static string DataFolder { get { return Properties.Settings.Default.ConnectionStringData; } }
    }

    public class FirmsTableAdapter : StockistTableAdapter
    {
        private const string FirmSelect = "SELECT firm_cd, firm_nm, firm_yr, firm_gstin, state_cd, state_nm, firm_city, firm_pin, firm_add1, firm_add2, firm_add3, estimate, ei_user, ei_pass, data_dir FROM firm";

        public int Fill(DataSetStockist.FirmsDataTable dataTable)
        {
            return Fill(dataTable, MainFolder,
                FirmSelect + " ORDER BY firm_nm, firm_yr");
        }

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
        private const string EInvoiceSelect = "SELECT fatr0101.inv_no, fatr0101.inv_dt, fatr0101.net_amt1 AS net_amt, fams0401.cus_nm, fams0401.cus_gstin, " +
            "fams0401.cus_add1, fams0401.cus_add2, fams0401.cus_city, fams0401.cus_pin, fams0401.state_cd, fams0301.item_nm, fams0301.hsn_cd, " +
            "fatr0102.qty_p AS qty, fatr0102.qty_fre AS qty_free, fatr0102.rate, fatr0102.tot_amt AS gross_amt, " +
            "fatr0102.tot_dis + fatr0102.tot_sche + fatr0102.tot_dis1 AS discount_amt, fatr0102.sale_amt AS taxable_amt, " +
            "fatr0102.hc_per + fatr0102.hc_per2 AS gst_rate, IIF(fatr0101.tax_cd = 'C', fatr0102.tot_hc, 0.00) AS igst, " +
            "IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc2, 0.00) AS cgst, IIF(fatr0101.tax_cd <> 'C', fatr0102.tot_hc, 0.00) AS sgst, " +
            "fatr0102.cess_per AS cess_rate, fatr0102.tot_cess AS cess " +
            "FROM fatr0101, fatr0102, fams0401, fams0301 WHERE fatr0101.inv_no = fatr0102.inv_no AND fatr0101.cus_cd = fams0401.cus_cd " +
            "AND fatr0102.item_cd = fams0301.item_cd ";

        /// <summary>One sale invoice, whatever its customer.</summary>
        public int FillByInvoiceNo(DataSetStockist.EInvoiceDataTable dataTable, string invoiceNo)
        {
            return Fill(dataTable, DataFolder, EInvoiceSelect + "AND fatr0101.inv_no = ? ORDER BY fatr0101.inv_no", invoiceNo);
        }

        /// <summary>The tax invoices (T, S, R) of one date to customers with a GSTIN.</summary>
        public int FillByInvoiceDate(DataSetStockist.EInvoiceDataTable dataTable, DateTime invoiceDate)
        {
            return Fill(dataTable, DataFolder, EInvoiceSelect + "AND fatr0101.inv_dt = ? AND TRIM(fams0401.cus_gstin) <> '' " +
                "AND (fatr0101.inv_no LIKE 'T%' OR fatr0101.inv_no LIKE 'S%' OR fatr0101.inv_no LIKE 'R%') ORDER BY fatr0101.inv_no", invoiceDate);
        }
    }
}
