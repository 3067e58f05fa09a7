/*
 * Lists every saved custom report and opens the one the user chooses. All rows are loaded once
 * into a typed table and bound to the grid, and on each bind every column except three is hidden.
 * Choosing a row builds a filter dialog from that row's stored filters and type. The dialog is run
 * through the home screen's AskFilters, and the row and the answer then go to CustomReportViewUI
 * modally.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// The saved custom reports (name, type, grouped). Enter or a double-click asks the period and
    /// the design's filters, then shows the chosen report; Escape closes.
    /// </summary>
    public class CustomReportListUI : Form
    {
        private ALTAVEXHeadingBar altavexHeadingBar1;
        private DataGridViewBase dataGridViewBase1;
        /// <summary>
        /// Filled once in the constructor, so a design saved while this list is open does not
        /// appear until the list is opened again.
        /// </summary>
        private readonly DataSetStockist.CustomReportsDataTable _reports = new DataSetStockist.CustomReportsDataTable();

        public CustomReportListUI()
        {
            InitializeComponent();
            new DataSetStockistTableAdapters.CustomReportsTableAdapter().Fill(_reports);
            dataGridViewBase1.DataSource = _reports;
        }

        /// <summary>Only the name, type and grouping are shown.</summary>
        private void ShowListColumns()
        {
            // DataBindingComplete can fire more than once, so the column setup is simply applied
            // again each time.
            foreach (DataGridViewColumn column in dataGridViewBase1.Columns)
                column.Visible = column.Name == "rep_name" || column.Name == "rep_type" || column.Name == "grouped";
            dataGridViewBase1.Columns["rep_name"].HeaderText = "Report";
            dataGridViewBase1.Columns["rep_type"].HeaderText = "Type";
            dataGridViewBase1.Columns["grouped"].HeaderText = "Grouped";
        }

        /// <summary>
        /// The filter dialog of a saved design: its period, the choices that its type's query has
        /// the columns for (a party GSTIN, tax_code, bill_type or doc_type) and its filters.
        /// </summary>
        internal static SelectFilterUI CreateFilterDialog(DataRow report)
        {
            // Filters are stored as enum names joined by "|"; for example, "CUSTOMER|GST_RATE"
            // gives two parameters. Enum.Parse throws on any name outside the enum, including the
            // single "" that an empty field splits into.
            ReportParameterType[] filters = Convert.ToString(report["filters"]).Trim().Split('|')
                .Select(filter => (ReportParameterType)Enum.Parse(typeof(ReportParameterType), filter)).ToArray();
            string type = Convert.ToString(report["rep_type"]).Trim();
            // For example, "RECEIPT" gives registered true, state or central false, and cash or
            // credit true; "PRODUCT" gives false for all three.
            return ALTAVEXReportingHomeUI.CreateFilterDialog("Custom Report : " + Convert.ToString(report["rep_name"]).Trim(), filters, type != "PRODUCT",
                new[] { "SALE", "PURCHASE", "CREDITNOTECUST", "DEBITNOTESUPP", "PARTYSALEPURCH" }.Contains(type),
                !new[] { "PRODUCT", "CREDITNOTECUST", "DEBITNOTESUPP" }.Contains(type));
        }

        private void OpenChosenReport()
        {
            // CurrentRow is null when the grid has no rows.
            if (dataGridViewBase1.CurrentRow == null)
                return;
            // The grid is bound to a DataTable, so each bound item is a DataRowView over the
            // stored row.
            DataRow report = ((DataRowView)dataGridViewBase1.CurrentRow.DataBoundItem).Row;
            UserInputParameters userInput = ALTAVEXReportingHomeUI.AskFilters(CreateFilterDialog(report));
            if (userInput != null)
                using (CustomReportViewUI view = new CustomReportViewUI(report, userInput))
                    view.ShowDialog();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter is caught here, before the grid's own Enter handling would move the current
            // row down.
            switch (keyData)
            {
                case Keys.Enter:
                    OpenChosenReport();
                    return true;
                case Keys.Escape:
                    Close();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void InitializeComponent()
        {
            this.altavexHeadingBar1 = new ALTAVEXHeadingBar();
            this.dataGridViewBase1 = new DataGridViewBase();
            ((System.ComponentModel.ISupportInitialize)this.dataGridViewBase1).BeginInit();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.altavexHeadingBar1.HeadingText = "Saved Custom Reports";
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(600, 42);
            // 
            // dataGridViewBase1
            // 
            this.dataGridViewBase1.AllowUserToAddRows = false;
            this.dataGridViewBase1.AllowUserToDeleteRows = false;
            this.dataGridViewBase1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewBase1.BackgroundColor = Color.LightGray;
            this.dataGridViewBase1.DefaultCellStyle.Font = new Font("Segoe UI Semibold", 11F);
            this.dataGridViewBase1.Dock = DockStyle.Fill;
            this.dataGridViewBase1.MultiSelect = false;
            this.dataGridViewBase1.Name = "dataGridViewBase1";
            this.dataGridViewBase1.ReadOnly = true;
            this.dataGridViewBase1.RowHeadersVisible = false;
            this.dataGridViewBase1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewBase1.CellDoubleClick += (sender, e) => OpenChosenReport();
            this.dataGridViewBase1.DataBindingComplete += (sender, e) => ShowListColumns();
            // 
            // CustomReportListUI
            // 
            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.dataGridViewBase1);
            this.Controls.Add(this.altavexHeadingBar1);
            this.Name = "CustomReportListUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Saved Custom Reports";
            ((System.ComponentModel.ISupportInitialize)this.dataGridViewBase1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
