/*
 * Shows a fixed dialog with a file-type list, always EXCEL and JSON with EXCEL preselected, and an
 * optional version list filled from the constructor's arguments. The caller reads FileType and
 * Version after the dialog returns. OK and Enter close it with DialogResult.OK, while Escape
 * closes it without that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// Asks how a return is written: the file type (EXCEL or JSON) and, where the return has them,
    /// the layout version. OK closes with DialogResult.OK.
    /// </summary>
    public class SelectExportOptionsUI : Form
    {
        private ALTAVEXHeadingBar altavexHeadingBar1;
        private TableLayoutPanel tableLayoutPanel1;
        private ALTAVEXComboBox fileTypeComboBox;
        private ALTAVEXComboBox versionComboBox;
        private ALTAVEXButton okButton;

        /// <param name="versions">The layout versions to offer, first the default; none hides the choice.</param>
        public SelectExportOptionsUI(string heading, params string[] versions)
        {
            InitializeComponent();
            altavexHeadingBar1.HeadingText = heading;
            fileTypeComboBox.Items.AddRange(new object[] { "EXCEL", "JSON" });
            fileTypeComboBox.SelectedIndex = 0;
            versionComboBox.Items.AddRange(versions);
            versionComboBox.SelectedIndex = versions.Length > 0 ? 0 : -1;
            versionComboBox.Visible = versions.Length > 0;
            // The cell at column 0, row 1 holds the "Version" label, so it is hidden together with
            // the version list.
            tableLayoutPanel1.GetControlFromPosition(0, 1).Visible = versions.Length > 0;
        }

        public string FileType { get { return Convert.ToString(fileTypeComboBox.SelectedItem); } }
        /// <summary>
        /// With no versions nothing is selected, and Convert.ToString of a null item gives an empty
        /// string, so Version is "" rather than null.
        /// </summary>
        public string Version { get { return Convert.ToString(versionComboBox.SelectedItem); } }

        private void InitializeComponent()
        {
            this.altavexHeadingBar1 = new ALTAVEXHeadingBar();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.fileTypeComboBox = new ALTAVEXComboBox();
            this.versionComboBox = new ALTAVEXComboBox();
            this.okButton = new ALTAVEXButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(360, 38);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(new Label { Text = "File Type", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.fileTypeComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(new Label { Text = "Version", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.versionComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.okButton, 0, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.okButton, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(10);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            // 
            // fileTypeComboBox, versionComboBox
            // 
            this.fileTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fileTypeComboBox.Name = "fileTypeComboBox";
            this.fileTypeComboBox.TabIndex = 0;
            this.versionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.versionComboBox.Name = "versionComboBox";
            this.versionComboBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // SelectExportOptionsUI
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(360, 180);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.altavexHeadingBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "SelectExportOptionsUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Export";
            this.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
