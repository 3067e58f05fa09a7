/*
 * The dates open filled from the firm year, and ReadPeriod checks them on each OK click. A refused
 * entry shows its reason in the red message row and leaves the dialog open; only a valid period
 * raises UserInputEntered, then the form closes. OfferFirmYear and ReadPeriod are internal static
 * and take the text boxes as arguments, so other forms can reuse them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// Asks for a from and a to date (dd/MM/yyyy). OK raises UserInputEntered with the period;
    /// an empty or wrong date, or a from date after the to date, is refused here. Escape cancels.
    /// </summary>
    public class SelectPeriodUI : Form
    {
        public event EventHandler<UserInputEventArgs> UserInputEntered;

        private ALTAVEXHeadingBar altavexHeadingBar1;
        private TableLayoutPanel tableLayoutPanel1;
        private ALTAVEXDateMaskedTextBox fromDate;
        private ALTAVEXDateMaskedTextBox toDate;
        private Label messageLabel;
        private ALTAVEXButton okButton;

        public SelectPeriodUI()
        {
            InitializeComponent();
            OfferFirmYear(fromDate, toDate);
        }

        /// <summary>Fills the two dates with the firm's financial year, April to March.</summary>
        internal static void OfferFirmYear(MaskedTextBox fromDate, MaskedTextBox toDate)
        {
            int year;
            // The first four characters of FirmYear give the start year: "2022..." fills
            // 01/04/2022 and 31/03/2023. A shorter or non-numeric value leaves both boxes as they
            // are.
            if (Firm.FirmYear.Length >= 4 && int.TryParse(Firm.FirmYear.Substring(0, 4), out year))
            {
                fromDate.Text = "01/04/" + year;
                toDate.Text = "31/03/" + (year + 1);
            }
        }

        /// <summary>
        /// The period of the two dates, or null with the reason it is refused. The mask's "/" is
        /// the date separator of the user's culture (en-IN: "-"), and so is the format's.
        /// </summary>
        internal static Period ReadPeriod(MaskedTextBox fromDate, MaskedTextBox toDate, out string refusal)
        {
            DateTime from, to;
            refusal = null;
            // An empty or half-typed box fails TryParseExact and gets the first refusal; equal
            // dates pass the next check, giving a one-day period.
            if (!DateTime.TryParseExact(fromDate.Text, "dd/MM/yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out from)
                || !DateTime.TryParseExact(toDate.Text, "dd/MM/yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out to))
                refusal = "Enter both dates as dd/mm/yyyy.";
            else if (from > to)
                refusal = "The from date is after the to date.";
            else
                return new Period(from, to);
            // Reached only when refusal has been set.
            return null;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string refusal;
            Period period = ReadPeriod(fromDate, toDate, out refusal);
            // Set on every click, so a valid entry clears an earlier refusal, since a null Text
            // shows as empty.
            messageLabel.Text = refusal;
            if (period == null)
                return;
            // With no handler attached, the event is skipped and the dialog still closes.
            if (UserInputEntered != null)
                UserInputEntered(this, new UserInputEventArgs(new UserInputParameters { Period = period }));
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey sees Escape before the focused date box does, so it closes the form
            // from any control; returning true marks the key handled.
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
            this.fromDate = new ALTAVEXDateMaskedTextBox();
            this.toDate = new ALTAVEXDateMaskedTextBox();
            this.messageLabel = new Label();
            this.okButton = new ALTAVEXButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.altavexHeadingBar1.HeadingText = "Select Period";
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(360, 38);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(new Label { Text = "From Date", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.fromDate, 1, 0);
            this.tableLayoutPanel1.Controls.Add(new Label { Text = "To Date", Anchor = AnchorStyles.Left, AutoSize = true }, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.toDate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.messageLabel, 0, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.messageLabel, 2);
            this.tableLayoutPanel1.Controls.Add(this.okButton, 0, 3);
            this.tableLayoutPanel1.SetColumnSpan(this.okButton, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(10);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            // 
            // fromDate, toDate
            // 
            this.fromDate.Name = "fromDate";
            this.fromDate.TabIndex = 0;
            this.toDate.Name = "toDate";
            this.toDate.TabIndex = 1;
            // 
            // messageLabel
            // 
            this.messageLabel.Dock = DockStyle.Fill;
            this.messageLabel.ForeColor = Color.Firebrick;
            this.messageLabel.Name = "messageLabel";
            // 
            // okButton
            // 
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // SelectPeriodUI
            // 
            this.ClientSize = new Size(360, 210);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.altavexHeadingBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SelectPeriodUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Select Period";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
