/*
 * A modal dialog for GSTR-9 options. The constructor fills the layout list from the rows of
 * Layouts and selects the first row. The caller reads TemplateLayout, Template and GSTR9Parameters
 * after the dialog closes. Each getter reads the controls when it is called, so it reflects their
 * last state. Escape closes the form through the KeyDown handler without setting OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// Asks how GSTR-9 is written: the layout of its workbook and the two choices of
    /// GSTR9Parameters. OK closes with DialogResult.OK.
    /// </summary>
    public class SelectGSTR9OptionsUI : Form
    {
        /// <summary>The layouts offered, with the GSTR9ExcelExportUI.TemplateLayout and template of each.</summary>
        internal static readonly string[,] Layouts =
        {
            { "GSTR-9", "", "GSTR9.xlsx" },
            { "GSTR-9 without 9 Tax Paid", "New", "GSTR9_New.xlsx" },
            { "GSTR-9 Part I to IV", "Old", "GSTR9_Old.xlsx" }
        };

        private ALTAVEXHeadingBar altavexHeadingBar1;
        private TableLayoutPanel tableLayoutPanel1;
        private ALTAVEXComboBox layoutComboBox;
        private ALTAVEXCheckBox calcGSTCheckBox;
        private ALTAVEXCheckBox adjustCNDNCheckBox;
        private ALTAVEXButton okButton;

        public SelectGSTR9OptionsUI()
        {
            InitializeComponent();
            for (int i = 0; i < Layouts.GetLength(0); i++)
                layoutComboBox.Items.Add(Layouts[i, 0]);
            // Selecting row 0 keeps SelectedIndex a valid row of Layouts, which both getters below
            // index with.
            layoutComboBox.SelectedIndex = 0;
        }

        public string TemplateLayout { get { return Layouts[layoutComboBox.SelectedIndex, 1]; } }
        /// <summary>
        /// The column of the selected row; for example, row 2 gives TemplateLayout "Old" and
        /// Template "GSTR9_Old.xlsx".
        /// </summary>
        public string Template { get { return Layouts[layoutComboBox.SelectedIndex, 2]; } }

        public GSTR9Parameters GSTR9Parameters
        {
            // A new object is built on every read; calcGST starts checked and adjustCNDN
            // unchecked, so an untouched dialog gives (true, false).
            get { return new GSTR9Parameters(calcGSTCheckBox.Checked, adjustCNDNCheckBox.Checked); }
        }

        private void InitializeComponent()
        {
            this.altavexHeadingBar1 = new ALTAVEXHeadingBar();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.layoutComboBox = new ALTAVEXComboBox();
            this.calcGSTCheckBox = new ALTAVEXCheckBox();
            this.adjustCNDNCheckBox = new ALTAVEXCheckBox();
            this.okButton = new ALTAVEXButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.altavexHeadingBar1.HeadingText = "GSTR-9";
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(460, 38);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            this.tableLayoutPanel1.Controls.Add(new Label { Text = "Layout", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.layoutComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.calcGSTCheckBox, 0, 1);
            this.tableLayoutPanel1.SetColumnSpan(this.calcGSTCheckBox, 2);
            this.tableLayoutPanel1.Controls.Add(this.adjustCNDNCheckBox, 0, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.adjustCNDNCheckBox, 2);
            this.tableLayoutPanel1.Controls.Add(this.okButton, 0, 3);
            this.tableLayoutPanel1.SetColumnSpan(this.okButton, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(10);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            // 
            // layoutComboBox, calcGSTCheckBox, adjustCNDNCheckBox
            // 
            this.layoutComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.layoutComboBox.Name = "layoutComboBox";
            this.layoutComboBox.TabIndex = 0;
            this.calcGSTCheckBox.AutoSize = true;
            this.calcGSTCheckBox.Checked = true;
            this.calcGSTCheckBox.Name = "calcGSTCheckBox";
            this.calcGSTCheckBox.TabIndex = 1;
            this.calcGSTCheckBox.Text = "Calculate GST on HSN-wise total taxable value";
            this.adjustCNDNCheckBox.AutoSize = true;
            this.adjustCNDNCheckBox.Name = "adjustCNDNCheckBox";
            this.adjustCNDNCheckBox.TabIndex = 2;
            this.adjustCNDNCheckBox.Text = "Adjust credit and debit notes in the HSN summary";
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            // 
            // SelectGSTR9OptionsUI
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(460, 200);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.altavexHeadingBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "SelectGSTR9OptionsUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "GSTR-9";
            this.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
