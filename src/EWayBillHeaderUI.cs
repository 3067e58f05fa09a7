/*
 * Collects the header of a bulk e-way bill and the documents it covers, then passes them out
 * through an event. documentsButton_Click reads the period, loads the chosen supply type's
 * documents into _documents and shows them in the pick grid. okButton_Click commits the grid's
 * pending edit, takes the rows whose selected column is true, checks the transport date, then
 * raises EWayBillHeaderEntered and closes. OK refuses until Show Documents has filled _documents.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// The header of a bulk e-way bill: the supply type, the transport details and the documents
    /// it covers (a period, then a pick of that type's documents in the SearchAndSelectDGV:
    /// Space marks one). OK raises EWayBillHeaderEntered with the fields; the document numbers go
    /// into SelectedInvoices, column "id". An empty pick, or a wrong date, is refused here.
    /// </summary>
    public class EWayBillHeaderUI : Form
    {
        /// <summary>
        /// Raised only from a valid OK, just before the form closes.
        /// </summary>
        public event EventHandler<EWayBillHeaderEventArgs> EWayBillHeaderEntered;

        /// <summary>
        /// Replaced on each Show Documents, so marks made before reloading are lost.
        /// </summary>
        private DataTable _documents;
        private ALTAVEXHeadingBar altavexHeadingBar1;
        private TableLayoutPanel tableLayoutPanel1;
        private ALTAVEXComboBox supplyType;
        private ALTAVEXDateMaskedTextBox fromDate;
        private ALTAVEXDateMaskedTextBox toDate;
        private ALTAVEXButton documentsButton;
        private ALTAVEXDateMaskedTextBox transDate;
        private ALTAVEXComboBox transMode;
        private ALTAVEXTextBox distance;
        private ALTAVEXTextBox vehicleNo;
        private ALTAVEXTextBox transName;
        private ALTAVEXTextBox transId;
        private ALTAVEXTextBox transDocNo;
        private Label messageLabel;
        private ALTAVEXButton okButton;
        private SearchAndSelectDGV searchAndSelectDGV1;

        public EWayBillHeaderUI()
        {
            InitializeComponent();
            SelectPeriodUI.OfferFirmYear(fromDate, toDate);
            // The transport date starts as today, in the dd/MM/yyyy form that okButton_Click
            // expects.
            transDate.Text = DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // Mono's grid draws nothing in its 24 pixel rows with a taller font (see SelectFilterUI).
            searchAndSelectDGV1.DataGridView.DefaultCellStyle.Font = new Font("Segoe UI Semibold", 11F);
        }

        /// <summary>Shows the documents of the supply type in the period, to pick from.</summary>
        private void documentsButton_Click(object sender, EventArgs e)
        {
            string refusal;
            Period period = SelectPeriodUI.ReadPeriod(fromDate, toDate, out refusal);
            // The label takes whatever refusal comes back, and a null period stops before anything
            // is loaded.
            messageLabel.Text = refusal;
            if (period == null)
                return;
            _documents = new DataTable();
            // The supply type's display text, e.g. "Purchase", is what selects the documents.
            new DataSetStockistTableAdapters.ParameterDataTableAdapter().FillDocuments(_documents, Convert.ToString(supplyType.SelectedItem), period.FromDate, period.ToDate);
            searchAndSelectDGV1.SetDataSource(_documents);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Space marks a document in the pick grid's current row; the mark is committed here.
            (searchAndSelectDGV1.DataGridView.DataSource as BindingSource)?.EndEdit();
            // Before Show Documents there is no table, so the empty array leads to the refusal
            // below.
            DataRow[] picked = _documents == null ? new DataRow[0] : _documents.Select("selected = true");
            DateTime date;
            if (picked.Length == 0)
                messageLabel.Text = "Pick the documents: Show Documents, then Space on each.";
            else if (!DateTime.TryParseExact(transDate.Text, "dd/MM/yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                messageLabel.Text = "Enter the transport date as dd/mm/yyyy.";
            else
            {
                // Distance and the other transport fields go out as trimmed text, unparsed;
                // ToTable(false, "id") keeps only the id column of the picked rows, duplicates
                // included.
                EWayBillHeaderFields fields = new EWayBillHeaderFields
                {
                    SupplyType = Convert.ToString(supplyType.SelectedItem),
                    TransDate = transDate.Text,
                    TransMode = Convert.ToString(transMode.SelectedItem),
                    Distance = distance.Text.Trim(),
                    VehicleNo = vehicleNo.Text.Trim(),
                    TransName = transName.Text.Trim(),
                    TransId = transId.Text.Trim(),
                    TransDocNo = transDocNo.Text.Trim(),
                    SelectedInvoices = picked.CopyToDataTable().DefaultView.ToTable(false, "id")
                };
                // With no subscriber the fields are dropped, but the form still closes.
                if (EWayBillHeaderEntered != null)
                    EWayBillHeaderEntered(this, new EWayBillHeaderEventArgs { EWayBillHeaderFields = fields });
                Close();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form except while the grid holds focus; returning true stops
            // further handling of the key.
            if (keyData == Keys.Escape && !searchAndSelectDGV1.ContainsFocus)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// With two columns and AddRows growth, each call fills one row left to right; an empty
        /// text keeps the documents button in the control column.
        /// </summary>
        private void AddRow(string text, Control control)
        {
            tableLayoutPanel1.Controls.Add(new Label { Text = text, Anchor = AnchorStyles.Left, AutoSize = true });
            tableLayoutPanel1.Controls.Add(control);
        }

        /// <summary>
        /// The grid is added first, so it fills the space the left panel and heading bar leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.altavexHeadingBar1 = new ALTAVEXHeadingBar();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.supplyType = new ALTAVEXComboBox { Name = "supplyType", DropDownStyle = ComboBoxStyle.DropDownList };
            this.fromDate = new ALTAVEXDateMaskedTextBox { Name = "fromDate" };
            this.toDate = new ALTAVEXDateMaskedTextBox { Name = "toDate" };
            this.documentsButton = new ALTAVEXButton { Name = "documentsButton", Text = "Show Documents", Dock = DockStyle.None, Size = new Size(270, 32) };
            this.transDate = new ALTAVEXDateMaskedTextBox { Name = "transDate" };
            this.transMode = new ALTAVEXComboBox { Name = "transMode", DropDownStyle = ComboBoxStyle.DropDownList };
            this.distance = new ALTAVEXTextBox { Name = "distance", SetInputType = ALTAVEXTextBox.InputType.Integer };
            this.vehicleNo = new ALTAVEXTextBox { Name = "vehicleNo" };
            this.transName = new ALTAVEXTextBox { Name = "transName" };
            this.transId = new ALTAVEXTextBox { Name = "transId" };
            this.transDocNo = new ALTAVEXTextBox { Name = "transDocNo" };
            this.messageLabel = new Label { Name = "messageLabel", AutoSize = true, ForeColor = Color.Firebrick };
            this.okButton = new ALTAVEXButton { Name = "okButton", Text = "OK", Dock = DockStyle.None, Size = new Size(400, 38) };
            this.searchAndSelectDGV1 = new SearchAndSelectDGV { Name = "searchAndSelectDGV1", Dock = DockStyle.Fill };
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.altavexHeadingBar1.HeadingText = "E-Way Bill";
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(900, 38);
            // 
            // the fields
            // 
            this.supplyType.Items.AddRange(new object[] { "Sale", "Purchase", "Sales Return (Credit Note)", "Purchase Return (Debit Note)" });
            this.supplyType.SelectedIndex = 0;
            this.transMode.Items.AddRange(new object[] { "Road", "Rail", "Air", "Ship" });
            this.transMode.SelectedIndex = 0;
            this.documentsButton.Click += new EventHandler(this.documentsButton_Click);
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 280F));
            this.tableLayoutPanel1.Dock = DockStyle.Left;
            this.tableLayoutPanel1.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(10);
            this.tableLayoutPanel1.Size = new Size(430, 560);
            AddRow("Supply Type", this.supplyType);
            AddRow("From Date", this.fromDate);
            AddRow("To Date", this.toDate);
            AddRow("", this.documentsButton);
            AddRow("Transport Date", this.transDate);
            AddRow("Mode", this.transMode);
            AddRow("Distance (km)", this.distance);
            AddRow("Vehicle No", this.vehicleNo);
            AddRow("Transporter", this.transName);
            AddRow("Transporter ID", this.transId);
            AddRow("Transport Doc No", this.transDocNo);
            this.tableLayoutPanel1.Controls.Add(this.messageLabel);
            this.tableLayoutPanel1.SetColumnSpan(this.messageLabel, 2);
            this.tableLayoutPanel1.Controls.Add(this.okButton);
            this.tableLayoutPanel1.SetColumnSpan(this.okButton, 2);
            // 
            // EWayBillHeaderUI
            // 
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.searchAndSelectDGV1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.altavexHeadingBar1);
            this.Name = "EWayBillHeaderUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "E-Way Bill";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
