/*
 * Runs the last step of designing a custom report: it reads the type, columns and filters that
 * earlier steps left in the static CustomReportConfig. On Save, it checks that a name was given
 * and that the columns joined by "|" fit in three 254-character fields. It then inserts one row
 * with the columns split across those fields. A failed insert shows the error and keeps the form
 * open, while success closes it and raises CustomReportSaved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// The last step of designing a custom report: asks its name and whether it is grouped,
    /// stores the design of CustomReportConfig with them, then raises CustomReportSaved.
    /// </summary>
    public class CustomReportSaveUI : Form
    {
        /// <summary>The room of the three 254-character fields that hold the joined column names.</summary>
        private const int ColumnFieldLength = 254;

        private ALTAVEXHeadingBar altavexHeadingBar1;
        private TableLayoutPanel tableLayoutPanel1;
        private ALTAVEXTextBox nameTextBox;
        private ALTAVEXCheckBox groupedCheckBox;
        private ALTAVEXButton saveButton;

        public event EventHandler CustomReportSaved;

        public CustomReportSaveUI()
        {
            InitializeComponent();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            string name = nameTextBox.Text.Trim();
            string columns = string.Join("|", CustomReportConfig.Columns);
            if (name == "")
            {
                MessageBox.Show("Enter the report name.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The limit is 3 × 254 = 762 characters, the joined names including their separators.
            if (columns.Length > 3 * ColumnFieldLength)
            {
                MessageBox.Show("Too many columns to save: leave some out.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // Filters are joined with "|", the same separator CustomReportListUI splits on
                // when the design is reopened.
                new DataSetStockistTableAdapters.CustomReportsTableAdapter().Insert(name, CustomReportConfig.Type, Part(columns, 0), Part(columns, 1), Part(columns, 2),
                    groupedCheckBox.Checked, string.Join("|", CustomReportConfig.Filters));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return;
            }
            // The form closes before the event is raised, so handlers run with this dialog already
            // gone.
            Close();
            CustomReportSaved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The index-th 254 characters of the joined column names.</summary>
        private static string Part(string columns, int index)
        {
            int start = index * ColumnFieldLength;
            // For 300 characters, part 0 holds characters 0 to 253 and part 1 holds 254 to 299 (46
            // characters). Part 2 is "" because 508 ≥ 300. Joining the parts in order gives back
            // the string, though a name may be split across two fields.
            return start >= columns.Length ? "" : columns.Substring(start, Math.Min(ColumnFieldLength, columns.Length - start));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void InitializeComponent()
        {
            this.altavexHeadingBar1 = new ALTAVEXHeadingBar();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.nameTextBox = new ALTAVEXTextBox();
            this.groupedCheckBox = new ALTAVEXCheckBox();
            this.saveButton = new ALTAVEXButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.altavexHeadingBar1.HeadingText = "Save Custom Report";
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(420, 38);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            this.tableLayoutPanel1.Controls.Add(new Label { Text = "Report Name", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupedCheckBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.saveButton, 0, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.saveButton, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(10);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            // 
            // nameTextBox, groupedCheckBox
            // 
            this.nameTextBox.Dock = DockStyle.Fill;
            this.nameTextBox.MaxLength = 50;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.TabIndex = 0;
            this.groupedCheckBox.AutoSize = true;
            this.groupedCheckBox.Name = "groupedCheckBox";
            this.groupedCheckBox.TabIndex = 1;
            this.groupedCheckBox.Text = "Grouped (sum the amounts)";
            // 
            // saveButton
            // 
            this.saveButton.Name = "saveButton";
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // CustomReportSaveUI
            // 
            this.AcceptButton = this.saveButton;
            this.ClientSize = new Size(420, 160);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.altavexHeadingBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "CustomReportSaveUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Save Custom Report";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
