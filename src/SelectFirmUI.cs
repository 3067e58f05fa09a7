/*
 * Loads the firm master into a read-only grid showing firm name, code and year. Enter or a
 * double-click hides this form, opens the home screen for the current row's code as a modal
 * dialog, and closes this form once that screen returns. Escape closes this form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// The firms of the firm master (name, code, year). Enter or a double-click opens the home
    /// screen of the chosen one; Escape closes.
    /// </summary>
    public class SelectFirmUI : Form
    {
        private ALTAVEXHeadingBar altavexHeadingBar1;
        private DataGridViewBase dataGridViewBase1;

        public SelectFirmUI()
        {
            InitializeComponent();
            ALTAVEXReportingHomeUI.UseMainFolder();
            DataSetStockist.FirmsDataTable firms = new DataSetStockist.FirmsDataTable();
            new DataSetStockistTableAdapters.FirmsTableAdapter().Fill(firms);
            // The columns are renamed after the copy, and OpenChosenFirm reads the cell by its new
            // name "Code". Changing that name here means changing it there as well.
            DataTable firmList = firms.DefaultView.ToTable(false, "firm_nm", "firm_cd", "firm_yr");
            firmList.Columns["firm_nm"].ColumnName = "Firm";
            firmList.Columns["firm_cd"].ColumnName = "Code";
            firmList.Columns["firm_yr"].ColumnName = "Year";
            dataGridViewBase1.DataSource = firmList;
        }

        private void OpenChosenFirm()
        {
            // Nothing happens when there are no firms to choose.
            if (dataGridViewBase1.CurrentRow == null)
                return;
            string firmCode = Convert.ToString(dataGridViewBase1.CurrentRow.Cells["Code"].Value).Trim();
            Hide();
            // The home screen is disposed when it closes, and this form then closes as well.
            using (ALTAVEXReportingHomeUI home = new ALTAVEXReportingHomeUI(firmCode))
                home.ShowDialog();
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    OpenChosenFirm();
                    // Returning true marks Enter as handled, so the grid does not also move to the
                    // next row.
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
            this.altavexHeadingBar1.HeadingText = "Select Firm";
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
            this.dataGridViewBase1.CellDoubleClick += (sender, e) => OpenChosenFirm();
            // 
            // SelectFirmUI
            // 
            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.dataGridViewBase1);
            this.Controls.Add(this.altavexHeadingBar1);
            this.Name = "SelectFirmUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "JalsaVan - Select Firm";
            ((System.ComponentModel.ISupportInitialize)this.dataGridViewBase1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
