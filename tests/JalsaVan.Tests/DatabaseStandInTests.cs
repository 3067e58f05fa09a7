/*
 * Checks the OLE DB data layer against the firm data kept in the repository. The firms table
 * adapter must read the firm master row by its code. The sale report query from CustomReportViewUI
 * must run on a firm's data folder with a period filter. The query text is read from the source
 * file itself, so this test follows whatever that class currently holds.
 */
extern alias app;
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using JalsaVan.DataSetStockistTableAdapters;
using Xunit;
using OleDbCommand = app::System.Data.OleDb.OleDbCommand;
using OleDbConnection = app::System.Data.OleDb.OleDbConnection;
using OleDbDataAdapter = app::System.Data.OleDb.OleDbDataAdapter;

namespace JalsaVan.Tests
{
    public class DatabaseStandInTests
    {
        [Fact]
        public void FillByFirmCodeReadsTheFirmMasterRow()
        {
            // This setting points the adapter's connection at the test output folder, where the
            // firm master is read from.
            Properties.Settings.Default["ConnectionStringPharma5"] = "Provider=VFPOLEDB.1;Data Source=" + AppDomain.CurrentDomain.BaseDirectory;
            DataSetStockist.FirmsDataTable firms = new DataSetStockist.FirmsDataTable();
            FirmsTableAdapter adapter = new FirmsTableAdapter();

            Assert.Equal(1, adapter.FillByFirmCode(firms, "ZGM"));
            Assert.Equal("24AAACZ4321K1ZE", firms.Rows[0]["firm_gstin"]);
            Assert.Equal(@"DATA2223\ZGM2223", firms.Rows[0]["data_dir"]);

            // An unknown code returns 0, and the ZGM row read before is gone, so the fill empties
            // the table before it reads.
            Assert.Equal(0, adapter.FillByFirmCode(firms, "NOPE"));
            Assert.Empty(firms.Rows);
        }

        [Fact]
        public void TheCustomSaleReportQueryRunsOnTheFirmDataFolder()
        {
            // The sale report's derived table, as CustomReportViewUI holds it, with its period filter.
            string source = File.ReadAllText(Path.Combine(RepositoryRoot(), "src", "CustomReportViewUI.cs"));
            // Singleline lets .*? run across lines, and the lazy match stops at the first closing
            // quote that is followed by a semicolon.
            string saleQuery = Regex.Match(source, "_saleQuery = @\"(.*?)\";", RegexOptions.Singleline).Groups[1].Value;
            string dataFolder = Path.Combine(RepositoryRoot(), "DATA2223", "ZGM2223");
            DataTable sales = new DataTable();
            using (OleDbConnection con = new OleDbConnection("Provider=VFPOLEDB.1;Data Source=" + dataFolder + ";"))
            {
                OleDbCommand cmd = new OleDbCommand("SELECT bill_no, igst_amt, sgst_amt, bill_month, overdue_days FROM " + saleQuery + " WHERE BILL_DATE BETWEEN ? AND ? ", con);
                // The ? placeholders bind by position: the first value is the start of the period
                // and the second is its end.
                cmd.Parameters.AddWithValue("?", new DateTime(2022, 4, 1));
                cmd.Parameters.AddWithValue("?", new DateTime(2022, 4, 30));
                using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                    adp.Fill(sales);
            }

            // April holds T0001 (two lines, within the state), T0002 (IGST) and T0005.
            Assert.Equal(new[] { "T000001", "T000001", "T000002", "T000005" }, Array.ConvertAll(sales.Select(), r => (string)r["bill_no"]));
            // Row 2 is T000002, whose tax is IGST, so its igst_amt carries the 60.
            Assert.Equal(60.00m, sales.Rows[2]["igst_amt"]);
            Assert.Equal("April", sales.Rows[0]["bill_month"]);
        }

        /// <summary>
        /// Walks up from the test assembly's folder until it reaches a folder that contains src,
        /// and returns that folder as the repository root.
        /// </summary>
        internal static string RepositoryRoot()
        {
            string folder = Path.GetDirectoryName(typeof(DatabaseStandInTests).Assembly.Location);
            while (!Directory.Exists(Path.Combine(folder, "src")))
                folder = Path.GetDirectoryName(folder);
            return folder;
        }
    }
}
