/*
 * Builds the filter form row by row in a two-column table: the dates first, then the registered,
 * state and cash choices the report offers, one row per parameter slot, and finally a message line
 * and OK. Each parameter slot loads its own master table. When a slot's list gains focus it
 * becomes the one being picked, and the grid on the right shows its table. Picks are kept as marks
 * in each slot's own table, so they persist when focus moves between slots. OK checks the period,
 * collects the marked rows and the choices, raises the event and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// The filters of a report: a period, the registered / state / cash choices where the report
    /// has them, and up to six parameters (ReportParameters), each a ParameterModule whose master
    /// data is picked in the SearchAndSelectDGV beside them (Space marks a row, Enter takes the
    /// marks). OK raises UserInputParametersSelected with the period, the FilterParameters (the
    /// picked rows, id and name, of each parameter; none picked filters nothing) and a
    /// FilterHeading naming the choices in brackets.
    /// </summary>
    public class SelectFilterUI : Form
    {
        /// <summary>
        /// Raised only when the period is accepted, and before the form closes.
        /// </summary>
        public event EventHandler<UserInputParametersSelectedEventArgs> UserInputParametersSelected;

        /// <summary>
        /// Holds the slots in the order they were added; OK walks them in that order to build the
        /// heading.
        /// </summary>
        private readonly List<ParameterModule> _modules = new List<ParameterModule>();
        /// <summary>
        /// Stays null until some slot's list has had focus, so a pick made before that is ignored.
        /// </summary>
        private ParameterModule _picking;
        private ALTAVEXHeadingBar altavexHeadingBar1;
        private TableLayoutPanel tableLayoutPanel1;
        private ALTAVEXDateMaskedTextBox fromDate;
        private ALTAVEXDateMaskedTextBox toDate;
        private ALTAVEXComboBox regUnreg;
        private ALTAVEXComboBox stateCentral;
        private ALTAVEXComboBox cashCredit;
        private Label messageLabel;
        private ALTAVEXButton okButton;
        private SearchAndSelectDGV searchAndSelectDGV1;

        /// <param name="parameterCount">How many slots of parameters, from Parameter0, the report takes.</param>
        /// <param name="registered">Whether the report offers the registered choice; likewise the state and cash choices.</param>
        public SelectFilterUI(string heading, ReportParameters parameters, int parameterCount, bool registered, bool stateOrCentral, bool cashOrCredit)
        {
            InitializeComponent();
            altavexHeadingBar1.HeadingText = heading;
            SelectPeriodUI.OfferFirmYear(fromDate, toDate);
            AddChoice("Registered", regUnreg, registered, "REGISTERED", "UNREGISTERED");
            AddChoice("State / Central", stateCentral, stateOrCentral, "STATE", "CENTRAL");
            AddChoice("Cash / Credit", cashCredit, cashOrCredit, "CASH", "CREDIT");
            // There are six slots, so a parameterCount above 6 throws. For example, a count of 2
            // adds only Parameter0 and Parameter1.
            ReportParameterType[] slots = { parameters.Parameter0, parameters.Parameter1, parameters.Parameter2, parameters.Parameter3, parameters.Parameter4, parameters.Parameter5 };
            for (int i = 0; i < parameterCount; i++)
                AddModule(i, slots[i]);
            // Controls added without a position take the next free cell. Adding these after the
            // slots places them at the bottom, each spanning both columns.
            tableLayoutPanel1.Controls.Add(messageLabel);
            tableLayoutPanel1.SetColumnSpan(messageLabel, 2);
            tableLayoutPanel1.Controls.Add(okButton);
            tableLayoutPanel1.SetColumnSpan(okButton, 2);
            searchAndSelectDGV1.RowsSelected += searchAndSelectDGV1_RowsSelected;
            // Mono's grid keeps its 24 pixel rows and draws nothing in a cell whose text is
            // taller: the pick grid's names are written in 11 points, which fit.
            searchAndSelectDGV1.DataGridView.DefaultCellStyle.Font = new Font("Segoe UI Semibold", 11F);
        }

        /// <summary>
        /// The list is filled and set to ALL even when hidden, so Choice reads "" for a choice the
        /// report does not offer.
        /// </summary>
        private void AddChoice(string text, ALTAVEXComboBox comboBox, bool visible, params string[] choices)
        {
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Items.Add("ALL");
            comboBox.Items.AddRange(choices);
            comboBox.SelectedIndex = 0;
            if (!visible)
                return;
            tableLayoutPanel1.Controls.Add(new Label { Text = text, Anchor = AnchorStyles.Left, AutoSize = true });
            tableLayoutPanel1.Controls.Add(comboBox);
        }

        private void AddModule(int number, ReportParameterType type)
        {
            // The label text turns underscores into spaces (CUSTOMER_AREA becomes "CUSTOMER AREA")
            // and is reused in the heading.
            ParameterModule module = new ParameterModule
            {
                Number = number,
                Type = type,
                DataTable = new DataTable(),
                Label = new Label { Text = type.ToString().Replace('_', ' '), Anchor = AnchorStyles.Left, AutoSize = true },
                ComboBox = new ALTAVEXComboBox { Name = "parameter" + number, DropDownStyle = ComboBoxStyle.DropDownList }
            };
            // The filled table must supply the "selected", "id" and "name" columns that Picked and
            // OK read; nothing here adds them.
            new DataSetStockistTableAdapters.ParameterDataTableAdapter().Fill(module.DataTable, type);
            // The list only ever shows a single item: ALL, or the names picked for this slot.
            module.ComboBox.Items.Add("ALL");
            module.ComboBox.SelectedIndex = 0;
            // The module in focus shows its master data in the pick grid.
            module.ComboBox.Enter += (sender, e) =>
            {
                _picking = module;
                searchAndSelectDGV1.SetDataSource(module.DataTable);
            };
            _modules.Add(module);
            tableLayoutPanel1.Controls.Add(module.Label);
            tableLayoutPanel1.Controls.Add(module.ComboBox);
        }

        /// <summary>The picked names stand in the module's combo box.</summary>
        private void searchAndSelectDGV1_RowsSelected(object sender, SearchAndSelectDGV.RowsSelectedEventArgs e)
        {
            if (_picking == null)
                return;
            // The names are trimmed and joined with commas, so marks on " A " and "B" show as "A,
            // B". When no mark is left, the list goes back to ALL.
            string picked = string.Join(", ", Picked(_picking).Select(r => Convert.ToString(r["name"]).Trim()));
            _picking.ComboBox.Items.Clear();
            _picking.ComboBox.Items.Add(picked == "" ? "ALL" : picked);
            _picking.ComboBox.SelectedIndex = 0;
        }

        private static DataRow[] Picked(ParameterModule module)
        {
            // Reads the marks stored in this slot's own table.
            return module.DataTable.Select("selected = true");
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string refusal;
            Period period = SelectPeriodUI.ReadPeriod(fromDate, toDate, out refusal);
            // The label is overwritten on every click with whatever ReadPeriod returns, so a stale
            // message does not linger.
            messageLabel.Text = refusal;
            if (period == null)
                return;

            FilterParameters filters = new FilterParameters
            {
                RegUnreg = Choice(regUnreg),
                StateCentral = Choice(stateCentral),
                CashCredit = Choice(cashCredit)
            };
            List<string> heading = new List<string>();
            foreach (string choice in new[] { filters.RegUnreg, filters.StateCentral, filters.CashCredit })
                if (choice != "")
                    heading.Add(choice);
            foreach (ParameterModule module in _modules)
            {
                DataRow[] picked = Picked(module);
                // This skip must come before CopyToDataTable, which throws on an empty sequence. A
                // slot with no picks leaves its filter unset.
                if (picked.Length == 0)
                    continue;
                // Keeps only the id and name columns of the picked rows.
                DataTable rows = picked.CopyToDataTable().DefaultView.ToTable(false, "id", "name");
                // If two slots share a type, the later slot's rows replace the earlier ones,
                // though both still appear in the heading.
                SetFilter(filters, module.Type, rows);
                heading.Add(module.Label.Text + ": " + string.Join(", ", picked.Select(r => Convert.ToString(r["name"]).Trim())));
            }

            if (UserInputParametersSelected != null)
                UserInputParametersSelected(this, new UserInputParametersSelectedEventArgs
                {
                    UserInputParameters = new UserInputParameters { Period = period, FilterParameters = filters, FilterHeading = heading.Count == 0 ? "" : "(" + string.Join("   ", heading) + ")" }
                });
            // The handler has already run by this point, so whatever it opens starts while this
            // form is still present.
            Close();
        }

        private static string Choice(ComboBox comboBox)
        {
            // Index 0 is ALL, which maps to "" and means no filter.
            return comboBox.SelectedIndex > 0 ? Convert.ToString(comboBox.SelectedItem) : "";
        }

        private static void SetFilter(FilterParameters filters, ReportParameterType type, DataTable rows)
        {
            switch (type)
            {
                case ReportParameterType.CUSTOMER: filters.Customers = rows; break;
                case ReportParameterType.SUPPLIER: filters.Suppliers = rows; break;
                case ReportParameterType.COMPANY: filters.Company = rows; break;
                case ReportParameterType.GST_RATE: filters.GSTRate = rows; break;
                case ReportParameterType.HSN: filters.HSN = rows; break;
                case ReportParameterType.ITEMS: filters.Items = rows; break;
                case ReportParameterType.REPRESENTATIVE: filters.Representative = rows; break;
                case ReportParameterType.SALES_MANAGER: filters.SalesManager = rows; break;
                case ReportParameterType.SALE_SERIES: filters.SaleSeries = rows; break;
                case ReportParameterType.PURCHASE_SERIES: filters.PurchaseSeries = rows; break;
                case ReportParameterType.ITEM_GROUP: filters.ItemGroup = rows; break;
                case ReportParameterType.CUSTOMER_AREA: filters.CustomerArea = rows; break;
                case ReportParameterType.SUPPLIER_AREA: filters.SupplierArea = rows; break;
                case ReportParameterType.PARTY: filters.Party = rows; break;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the pick grid has focus, Escape passes through to the grid and does not close
            // the form.
            if (keyData == Keys.Escape && !searchAndSelectDGV1.ContainsFocus)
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
            this.fromDate = new ALTAVEXDateMaskedTextBox();
            this.toDate = new ALTAVEXDateMaskedTextBox();
            this.regUnreg = new ALTAVEXComboBox();
            this.stateCentral = new ALTAVEXComboBox();
            this.cashCredit = new ALTAVEXComboBox();
            this.messageLabel = new Label();
            this.okButton = new ALTAVEXButton();
            this.searchAndSelectDGV1 = new SearchAndSelectDGV();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(900, 38);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 280F));
            this.tableLayoutPanel1.Controls.Add(new Label { Text = "From Date", Anchor = AnchorStyles.Left, AutoSize = true });
            this.tableLayoutPanel1.Controls.Add(this.fromDate);
            this.tableLayoutPanel1.Controls.Add(new Label { Text = "To Date", Anchor = AnchorStyles.Left, AutoSize = true });
            this.tableLayoutPanel1.Controls.Add(this.toDate);
            this.tableLayoutPanel1.Dock = DockStyle.Left;
            this.tableLayoutPanel1.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(10);
            this.tableLayoutPanel1.Size = new Size(430, 500);
            // 
            // fromDate, toDate, the choices
            // 
            this.fromDate.Name = "fromDate";
            this.toDate.Name = "toDate";
            this.regUnreg.Name = "regUnreg";
            this.stateCentral.Name = "stateCentral";
            this.cashCredit.Name = "cashCredit";
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.ForeColor = Color.Firebrick;
            this.messageLabel.Name = "messageLabel";
            // 
            // okButton
            // 
            this.okButton.Dock = DockStyle.None;
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(400, 38);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // searchAndSelectDGV1
            // 
            this.searchAndSelectDGV1.Dock = DockStyle.Fill;
            this.searchAndSelectDGV1.Name = "searchAndSelectDGV1";
            // 
            // SelectFilterUI
            // 
            this.ClientSize = new Size(900, 540);
            this.Controls.Add(this.searchAndSelectDGV1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.altavexHeadingBar1);
            this.Name = "SelectFilterUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Report Filters";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
