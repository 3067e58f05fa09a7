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
