/*
 * Search-and-pick list: a text box sits above a read-only grid, bound through one BindingSource to
 * a DataTable that needs "id", "selected" and "name" columns. Focus stays in the text box. Its
 * text filters the leftmost displayed column, and its keys move the grid's current row, toggle or
 * set "selected", and jump to either end. The sort keeps selected rows on top, then orders by
 * name. Enter or Escape clears the filter and passes the table to RowsSelected subscribers.
 * SetDataSource binds the data by posting the work to the UI thread.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace JalsaVan
{
    public class SearchAndSelectDGV : UserControl
    {
        /// <summary>
        /// DataTable is the bound table itself, holding every row whether or not it passed the
        /// filter.
        /// </summary>
        public class RowsSelectedEventArgs : EventArgs
        {
            public DataTable DataTable { get; set; }
            public ReportParameterType SelectiveParameterType { get; set; }
        }
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private ALTAVEXTextBox altavexTextBox1;
        private DataGridViewBase dataGridViewBase1;
        public event EventHandler<RowsSelectedEventArgs> RowsSelected;
        /// <summary>
        /// Sits between the grid and the DataTable, so the filter and sort apply without changing
        /// the table.
        /// </summary>
        private readonly BindingSource dgvBindingSource = new BindingSource();
        private IContainer components = null;

        public SearchAndSelectDGV()
        {
            DoubleBuffered = true;
            InitializeComponent();
        }

        /// <summary>
        /// Up and Down are caught here, before the text box sees them, so the caret stays put and
        /// the grid's current row steps instead.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                    {
                        try
                        {
                            // At the first row the index becomes -1 and the throw is swallowed,
                            // leaving the current row unchanged. A null CurrentCell ends the same
                            // way.
                            dataGridViewBase1.CurrentCell = dataGridViewBase1.Rows[dataGridViewBase1.CurrentCell.RowIndex - 1].Cells[dataGridViewBase1.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
                        }
                        catch
                        {

                        }
                        return true;
                    }

                case Keys.Down:
                    {
                        try
                        {
                            // Past the last row the index is out of range, and the row likewise
                            // stays put.
                            dataGridViewBase1.CurrentCell = dataGridViewBase1.Rows[dataGridViewBase1.CurrentCell.RowIndex + 1].Cells[dataGridViewBase1.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
                        }
                        catch
                        {

                        }
                        return true;
                    }

                // These cases break instead of returning, so after subscribers are notified the
                // key still goes on to base processing.
                case Keys.Enter:
                case Keys.Escape:
                    {
                        try
                        {
                            if (RowsSelected != null)
                            {
                                dgvBindingSource.EndEdit();
                                // Clearing the filter restores every row in the grid. The table
                                // passed on is the same either way, because the filter lives on
                                // the BindingSource.
                                dgvBindingSource.Filter = "";
                                RowsSelected(this, new RowsSelectedEventArgs() { DataTable = dgvBindingSource.DataSource as DataTable });
                            }
                        }
                        catch
                        {

                        }
                        break;
                    }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Fits the first layout row to the text box height and gives the rest of the panel's
        /// height to the second row.
        /// </summary>
        private void SearchAndSelectDGV_Load(object sender, EventArgs e)
        {
            tableLayoutPanel1.RowStyles[0].Height = altavexTextBox1.Height;
            tableLayoutPanel1.RowStyles[1].Height = tableLayoutPanel1.Height - tableLayoutPanel1.RowStyles[0].Height;
        }

        /// <summary>
        /// The grid is not a tab stop and hands focus straight back, so keys reach the text box
        /// handlers.
        /// </summary>
        private void dataGridViewBase1_Enter(object sender, EventArgs e)
        {
            altavexTextBox1.Select();
        }

        private void altavexTextBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                dgvBindingSource.EndEdit();
                // For example, typing 50% with a leftmost column named NAME gives [NAME] LIKE
                // '%50[%]%'. If this throws, for instance with nothing bound, the previous filter
                // stays.
                dgvBindingSource.Filter = string.Format("[{0}] LIKE '%{1}%'", dataGridViewBase1.Columns[dataGridViewBase1.FirstDisplayedScrollingColumnIndex].Name, EscapeLikeValue(altavexTextBox1.Text));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Makes typed text literal inside a LIKE pattern. [, ], * and % are wrapped in brackets
        /// and a quote is doubled, so O'NEIL becomes O''NEIL. Null or empty input returns an empty
        /// string.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        private void altavexTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // Space toggles the row rather than typing, so a key-press space never enters the
                // filter.
                e.SuppressKeyPress = true;
                // No current row (nothing matches the filter, or nothing is bound): nothing to toggle.
                if (dataGridViewBase1.CurrentRow == null)
                    return;
                dataGridViewBase1.CurrentRow.Cells["selected"].Value = !Convert.ToBoolean(dataGridViewBase1.CurrentRow.Cells["selected"].Value);
                // Re-sorting moves the toggled row into or out of the selected block at the top.
                // Selected rows are then tinted pink.
                dgvBindingSource.Sort = "selected DESC, name ASC";
                try
                {
                    foreach (DataGridViewRow item in dataGridViewBase1.Rows)
                    {
                        if (Convert.ToBoolean(item.Cells["selected"].Value))
                        {
                            item.DefaultCellStyle.BackColor = Color.LightPink;
                        }
                    }
                }
                catch
                {

                }
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                try
                {
                    e.SuppressKeyPress = true;
                    // Grid rows are only those passing the filter, so Ctrl+A marks just the
                    // visible matches.
                    foreach (DataGridViewRow item in dataGridViewBase1.Rows)
                    {
                        item.Cells["selected"].Value = true;
                    }
                    dataGridViewBase1.EndEdit();
                    dgvBindingSource.EndEdit();
                    dgvBindingSource.Sort = "selected DESC, name ASC";
                }
                catch 
                {

                }
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                try
                {
                    e.SuppressKeyPress = true;
                    // Unlike Ctrl+A, this walks the DataTable itself, so rows hidden by the filter
                    // are cleared as well.
                    foreach (DataRow item in (dgvBindingSource.DataSource as DataTable).Rows)
                    {
                        item["selected"] = false;
                    }
                    dataGridViewBase1.EndEdit();
                    dgvBindingSource.EndEdit();
                    dgvBindingSource.Sort = "selected DESC, name ASC";
                }
                catch
                {

                }
            }
            else if (e.KeyCode == Keys.Home || e.KeyCode == Keys.PageUp)
            {
                // Home and PageUp jump to the first grid row, and End and PageDown jump to the
                // last. On an empty grid the index fails and the throw is swallowed.
                e.Handled = true;
                try
                {
                    dataGridViewBase1.FirstDisplayedScrollingRowIndex = 0;
                    dataGridViewBase1.CurrentCell = dataGridViewBase1.Rows[0].Cells[dataGridViewBase1.FirstDisplayedScrollingColumnIndex];
                }
                catch
                {

                }
            }
            else if (e.KeyCode == Keys.End || e.KeyCode == Keys.PageDown)
            {
                e.Handled = true;
                try
                {
                    dataGridViewBase1.FirstDisplayedScrollingRowIndex = dataGridViewBase1.Rows.Count - 1;
                    dataGridViewBase1.CurrentCell = dataGridViewBase1.Rows[dataGridViewBase1.Rows.Count - 1].Cells[dataGridViewBase1.FirstDisplayedScrollingColumnIndex];
                }
                catch
                {

                }
            }
        }

        public void SetDataSource(DataTable dt)
        {
            // BeginInvoke returns at once, so the grid is not yet bound when SetDataSource
            // returns.
            this.BeginInvoke(new Action(() =>
            {
                try
                {
                    dgvBindingSource.DataSource = dt;
                    dataGridViewBase1.DataSource = dgvBindingSource;
                    // If the sort's columns are missing, the error is shown in a message box and
                    // the column setup below still runs.
                    dgvBindingSource.Sort = "selected DESC, name ASC";
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                try
                {
                    // With only the first displayed column and the next one visible, their fill
                    // weights of 90 and 10 give the first column nine tenths of the width.
                    dataGridViewBase1.Columns["id"].Visible = false;
                    dataGridViewBase1.Columns[dataGridViewBase1.FirstDisplayedScrollingColumnIndex].FillWeight = 90;
                    dataGridViewBase1.Columns[dataGridViewBase1.FirstDisplayedScrollingColumnIndex + 1].FillWeight = 10;

                    try
                    {
                        // Makes the first row current. An empty table throws here, which is
                        // swallowed and leaves no current row.
                        dataGridViewBase1.CurrentCell = dataGridViewBase1.Rows[0].Cells[dataGridViewBase1.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
                    }
                    catch
                    {

                    }
                }
                catch (Exception)
                {

                }

            }));
        }

        [Description("DataGridView")]
        [Category("ALTAVEXProperties")]
        public DataGridView DataGridView { get { return dataGridViewBase1; } }

        [Description("DataGridView")]
        [Category("ALTAVEXProperties")]
        public DataGridViewColumnCollection DataGridViewColumns { get { return dataGridViewBase1.Columns; } }
        /// <summary>
        /// Setting Text raises TextChanged, which reapplies the filter. The caret then moves to the
        /// end so further typing appends.
        /// </summary>
        [Description("Filter textbox")]
        [Category("ALTAVEXProperties")]
        public string TextBoxFilter { get { return altavexTextBox1.Text; } set { altavexTextBox1.Text = value; altavexTextBox1.SelectionStart = altavexTextBox1.TextLength; } }

        [Description("DGV Column Header Visible")]
        [Category("ALTAVEXProperties")]
        public bool DGVColumnHeaderVisible { get { return dataGridViewBase1.ColumnHeadersVisible; } set { dataGridViewBase1.ColumnHeadersVisible = value; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inside panel1 the text box docks to the top and the grid fills the space below it,
        /// starting 32 pixels down.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.dataGridViewBase1 = new DataGridViewBase();
            this.altavexTextBox1 = new ALTAVEXTextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewBase1).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Outset;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 598F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 598F));
            this.tableLayoutPanel1.Size = new Size(1000, 600);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dataGridViewBase1);
            this.panel1.Controls.Add(this.altavexTextBox1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(2, 2);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(996, 596);
            this.panel1.TabIndex = 2;
            // 
            // dataGridViewBase1
            // 
            this.dataGridViewBase1.AllowUserToAddRows = false;
            this.dataGridViewBase1.AllowUserToDeleteRows = false;
            alternatingRowsStyle.BackColor = Color.FromArgb(245, 245, 255);
            this.dataGridViewBase1.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dataGridViewBase1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewBase1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridViewBase1.BackgroundColor = Color.LightGray;
            this.dataGridViewBase1.BorderStyle = BorderStyle.None;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewBase1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dataGridViewBase1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewBase1.ColumnHeadersVisible = false;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.FromArgb(254, 254, 254);
            defaultCellStyle.Font = new Font("Consolas", 14F);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridViewBase1.DefaultCellStyle = defaultCellStyle;
            this.dataGridViewBase1.Dock = DockStyle.Fill;
            this.dataGridViewBase1.EnableHeadersVisualStyles = false;
            this.dataGridViewBase1.Location = new Point(0, 32);
            this.dataGridViewBase1.MultiSelect = false;
            this.dataGridViewBase1.Name = "dataGridViewBase1";
            this.dataGridViewBase1.ReadOnly = true;
            this.dataGridViewBase1.RowHeadersVisible = false;
            this.dataGridViewBase1.RowTemplate.Height = 24;
            this.dataGridViewBase1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewBase1.Size = new Size(996, 564);
            this.dataGridViewBase1.TabIndex = 1;
            this.dataGridViewBase1.TabStop = false;
            this.dataGridViewBase1.Enter += new EventHandler(this.dataGridViewBase1_Enter);
            // 
            // altavexTextBox1
            // 
            this.altavexTextBox1.BorderStyle = BorderStyle.FixedSingle;
            this.altavexTextBox1.CharacterCasing = CharacterCasing.Upper;
            this.altavexTextBox1.Dock = DockStyle.Top;
            this.altavexTextBox1.Font = new Font("Segoe UI Semibold", 11F);
            this.altavexTextBox1.ForeColor = Color.Navy;
            this.altavexTextBox1.IntegralLength = 9;
            this.altavexTextBox1.Location = new Point(0, 0);
            this.altavexTextBox1.Margin = new Padding(1);
            this.altavexTextBox1.MaxLength = 250;
            this.altavexTextBox1.Name = "altavexTextBox1";
            this.altavexTextBox1.SetInputType = ALTAVEXTextBox.InputType.None;
            this.altavexTextBox1.Size = new Size(996, 32);
            this.altavexTextBox1.TabIndex = 0;
            this.altavexTextBox1.TextChanged += new EventHandler(this.altavexTextBox1_TextChanged);
            this.altavexTextBox1.KeyDown += new KeyEventHandler(this.altavexTextBox1_KeyDown);
            // 
            // SearchAndSelectDGV
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "SearchAndSelectDGV";
            this.Size = new Size(1000, 600);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.dataGridViewBase1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
