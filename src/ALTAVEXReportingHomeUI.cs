/*
 * Builds the home screen of one firm and then acts as the launcher for every job in the program.
 * The constructor loads the firm first, because that fills the static Firm, ConnectionInfo and
 * connection-string settings that the heading and all later forms read. It then adds the menu
 * buttons in a set sequence: the return exports, the filtered reports, the GST reports, one
 * designer per custom report type, the saved reports and Exit. Each job is a chain of modal
 * dialogs (period, options, save path) in which any cancel ends the chain. Only then is the export
 * or report form shown modally and disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// The home screen of one firm: its name, GSTIN and year above one menu from which each job
    /// of the program is opened. A firm code that is not in the firm master is refused with a
    /// message, and the screen closes.
    /// </summary>
    public class ALTAVEXReportingHomeUI : Form
    {
        /// <summary>
        /// Holds the result of LoadFirm until the Shown handler, which warns and closes the form
        /// when it is false.
        /// </summary>
        private readonly bool _firmLoaded;
        private ALTAVEXHeadingBar altavexHeadingBar1;
        private FlowLayoutPanel menuPanel;

        public ALTAVEXReportingHomeUI(string firmCode)
        {
            InitializeComponent();
            // This must run before the heading is built. With an unknown code, the Firm fields
            // come from an empty new row, so the heading holds only the fixed labels.
            _firmLoaded = LoadFirm(firmCode);
            altavexHeadingBar1.HeadingText = Firm.FirmName + "   GSTIN " + Firm.FirmGSTIN + "   " + Firm.FirmYear;
            Text = "JalsaVan - " + Firm.FirmName;
            AddMenuEntry("GSTR-1", ExportGSTR1);
            // The lambdas take (fileType, savePath, period). GSTR-2 passes json false, so fileType
            // is always "EXCEL" and the constructor does not take it.
            AddMenuEntry("GSTR-2", () => ExportReturn("GSTR-2", "GSTR2", false, (fileType, savePath, period) => new GSTR2ExcelExportUI(savePath, period)));
            AddMenuEntry("GSTR-4", () => ExportReturn("GSTR-4", "GSTR4", true, (fileType, savePath, period) => new GSTR4ExcelExportUI(fileType, savePath, period)));
            AddMenuEntry("GSTR-4 Annual", () => ExportReturn("GSTR-4 Annual", "GSTR4Annual", true, (fileType, savePath, period) => new GSTR4AnnualExcelExportUI(fileType, savePath, period)));
            AddMenuEntry("GSTR-9", ExportGSTR9);
            AddMenuEntry("GSTR-9A", () => ExportReturn("GSTR-9A", "GSTR9A", false, (fileType, savePath, period) => new GSTR9AExcelExportUI(savePath, period)));
            AddMenuEntry("GSTR-9C", () => ExportReturn("GSTR-9C", "GSTR9C", false, (fileType, savePath, period) => new GSTR9CExcelExportUI(savePath, period)));
            AddMenuEntry("E-Way Bill", ExportEWayBill);
            // The button shows spaces in place of underscores, but the closure keeps the real key
            // for the dictionary lookup.
            foreach (string reportName in FilteredReports.Keys)
                AddMenuEntry(reportName.Replace('_', ' '), () => OpenFilteredReport(reportName));
            foreach (string reportName in GSTReports)
                AddMenuEntry(reportName.Replace('_', ' '), () => OpenForm(new ReportViewerUI(reportName)));
            for (int i = 0; i < CustomReportTypes.GetLength(0); i++)
            {
                // The row's type is copied into a loop-body local so that each lambda captures its
                // own value. Capturing i would leave every button reading i == 9 after the loop,
                // which is past the last row.
                string type = CustomReportTypes[i, 0];
                AddMenuEntry("New Custom Report - " + CustomReportTypes[i, 1], () => DesignCustomReport(type));
            }
            AddMenuEntry("Saved Custom Reports", () => OpenForm(new CustomReportListUI()));
            AddMenuEntry("Exit", Close);
        }

        /// <summary>The types of custom report (CustomReportConfig.Type) and their names.</summary>
        private static readonly string[,] CustomReportTypes =
        {
            { "SALE", "Sale" }, { "PURCHASE", "Purchase" }, { "CREDITNOTECUST", "Credit Note" }, { "DEBITNOTESUPP", "Debit Note" },
            { "PRODUCT", "Product" }, { "RECEIPT", "Receipt" }, { "PAYMENT", "Payment" }, { "PARTYSALEPURCH", "Party Sale Purchase" },
            { "PARTYSTATEMENT", "Party Statement" }
        };

        /// <summary>A new custom report of one type: its columns, its filters, then its name.</summary>
        private static void DesignCustomReport(string type)
        {
            // The type is static and must be set before the column dialog opens, because
            // CustomReportSaveUI reads CustomReportConfig.Type when it stores the design.
            CustomReportConfig.Type = type;
            OpenForm(new CustomReportColumnsSelectUI("COLUMNS"));
        }

        /// <summary>The reports of ReportViewerUI that ask their period themselves, and the GSTIN check.</summary>
        private static readonly string[] GSTReports =
        {
            "Sale_ReturnWise_B2B", "Sale_ReturnWise_B2CL", "Sale_ReturnWise_B2CS", "Sale_ReturnWise_Nil",
            "CreditNote_NoteWise_Cust", "CreditNote_NoteWise_Supp", "DebitNote_NoteWise_Cust", "DebitNote_NoteWise_Supp",
            "GSTR1_B2B", "GSTR1_B2CL", "GSTR1_B2CS", "GSTR1_CDNR", "GSTR1_Nil", "GSTR1_HSN",
            "GSTR2_3", "GSTR2_6C", "GSTR2_7", "GSTR2_13", "GSTR_3B", "GSTR_3B_WithCrDrNote",
            "GSTR4_4", "GSTR4_DN_Cust", "GSTR4_CN_Cust", "GSTR4_6", "Composition_Sale_DayWise", "ValidateGSTIN"
        };

        /// <summary>
        /// The reports of ReportViewerUI that take their period and filters from the filter
        /// dialog, with the parameters each offers. Company statements and collections offer no
        /// registered, state or cash choice.
        /// </summary>
        internal static readonly Dictionary<string, ReportParameterType[]> FilteredReports = new Dictionary<string, ReportParameterType[]>
        {
            { "Sale_TaxWise_InvoiceWise_All", SaleFilters },
            { "Sale_TaxWise_DayWise_All", SaleFilters },
            { "Sale_TaxWise_CustomerWise_All", SaleFilters },
            { "Purchase_TaxWise_InvoiceWise_All", PurchaseFilters },
            { "Purchase_TaxWise_DayWise_All", PurchaseFilters },
            { "Purchase_TaxWise_SupplierWise_All", PurchaseFilters },
            { "Company_SaleStatement_RepresentativeWise_All", StatementFilters },
            { "Company_SaleStatement_ItemWise_All", StatementFilters },
            { "DuesAndBalances_Customer_InvoiceWise_All", DuesFilters },
            { "DuesAndBalances_Customer_SalesManagerWise_All", DuesFilters },
            { "RepresentativeWise_Collections", new[] { ReportParameterType.REPRESENTATIVE, ReportParameterType.SALES_MANAGER, ReportParameterType.CUSTOMER } },
            { "GST_Summary", new[] { ReportParameterType.GST_RATE } }
        };
        /// <summary>
        /// These are properties and not static readonly fields. That lets the FilteredReports
        /// initializer above call them whatever their declaration order; a field declared later
        /// would still be null at that point. Each call also returns a new array.
        /// </summary>
        private static ReportParameterType[] SaleFilters
        {
            get { return new[] { ReportParameterType.CUSTOMER, ReportParameterType.GST_RATE, ReportParameterType.SALE_SERIES, ReportParameterType.COMPANY, ReportParameterType.ITEMS, ReportParameterType.REPRESENTATIVE }; }
        }
        private static ReportParameterType[] PurchaseFilters
        {
            get { return new[] { ReportParameterType.SUPPLIER, ReportParameterType.GST_RATE, ReportParameterType.PURCHASE_SERIES, ReportParameterType.COMPANY, ReportParameterType.ITEMS }; }
        }
        private static ReportParameterType[] StatementFilters
        {
            get { return new[] { ReportParameterType.COMPANY, ReportParameterType.REPRESENTATIVE, ReportParameterType.SALES_MANAGER, ReportParameterType.ITEMS, ReportParameterType.CUSTOMER, ReportParameterType.SALE_SERIES }; }
        }
        private static ReportParameterType[] DuesFilters
        {
            get { return new[] { ReportParameterType.CUSTOMER, ReportParameterType.REPRESENTATIVE, ReportParameterType.SALES_MANAGER, ReportParameterType.SALE_SERIES }; }
        }

        /// <summary>The filter dialog of one of the FilteredReports.</summary>
        internal static SelectFilterUI CreateFilterDialog(string reportName)
        {
            // One flag drives all three choices. For example, "Company_SaleStatement_ItemWise_All"
            // gives false, false, false, while "GST_Summary" gives true for all three.
            bool taxChoices = !reportName.StartsWith("Company_") && reportName != "RepresentativeWise_Collections";
            return CreateFilterDialog(reportName.Replace('_', ' '), FilteredReports[reportName], taxChoices, taxChoices, taxChoices);
        }

        /// <summary>The filter dialog of the period, the choices offered and up to six parameters of the given types.</summary>
        internal static SelectFilterUI CreateFilterDialog(string heading, ReportParameterType[] types, bool registered, bool stateOrCentral, bool cashOrCredit)
        {
            // The dialog always takes six slots. CopyTo throws ArgumentException when more than
            // six types are given. Unused slots keep the enum's zero value, which is why
            // types.Length is passed as the count of real ones.
            ReportParameterType[] slots = new ReportParameterType[6];
            types.CopyTo(slots, 0);
            ReportParameters parameters = new ReportParameters { Parameter0 = slots[0], Parameter1 = slots[1], Parameter2 = slots[2], Parameter3 = slots[3], Parameter4 = slots[4], Parameter5 = slots[5] };
            return new SelectFilterUI(heading, parameters, types.Length, registered, stateOrCentral, cashOrCredit);
        }

        /// <summary>What is chosen in a filter dialog, or null when it is closed without a choice.</summary>
        internal static UserInputParameters AskFilters(SelectFilterUI dialog)
        {
            // The result is taken from the event and not from ShowDialog. It stays null when the
            // dialog closes without raising UserInputParametersSelected.
            UserInputParameters userInput = null;
            // This method takes ownership of the dialog and disposes it after the modal loop, so
            // callers pass a new dialog each time.
            using (dialog)
            {
                dialog.UserInputParametersSelected += (sender, e) => userInput = e.UserInputParameters;
                dialog.ShowDialog();
            }
            return userInput;
        }

        /// <summary>The filter dialog of a report, then the report with what was chosen.</summary>
        private static void OpenFilteredReport(string reportName)
        {
            UserInputParameters userInput = AskFilters(CreateFilterDialog(reportName));
            if (userInput != null)
                OpenForm(new ReportViewerUI(reportName, userInput));
        }

        /// <summary>
        /// The form is disposed when its modal loop ends, so each caller passes a newly built form
        /// and must not use it afterwards.
        /// </summary>
        private static void OpenForm(Form form)
        {
            using (form)
                form.ShowDialog();
        }

        /// <summary>The period the user enters, or null when the dialog is closed without one.</summary>
        private static UserInputParameters AskPeriod()
        {
            UserInputParameters period = null;
            using (SelectPeriodUI dialog = new SelectPeriodUI())
            {
                // Same pattern as AskFilters: the period stays null unless UserInputEntered is
                // raised.
                dialog.UserInputEntered += (sender, e) => period = e.UserInputParameters;
                dialog.ShowDialog();
            }
            return period;
        }

        /// <summary>
        /// Where the return is saved, or null when cancelled. For Excel the template shipped in the
        /// program's Templates folder is copied there first, for the export to fill.
        /// </summary>
        private static string AskSavePath(string fileType, string fileName, string template)
        {
            // Only "EXCEL" counts as Excel. Any other file type gets the .json name and filter,
            // and no template is copied.
            bool excel = fileType == "EXCEL";
            using (SaveFileDialog dialog = new SaveFileDialog { FileName = fileName + (excel ? ".xlsx" : ".json"), Filter = excel ? "Excel workbook|*.xlsx" : "JSON file|*.json" })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;
                if (excel)
                    File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ReportList).Assembly.Location), "Templates", template), dialog.FileName, true);
                return dialog.FileName;
            }
        }

        /// <summary>
        /// A return of one period: the period, the file type where the return has JSON too, where
        /// to save (the template of that name copied there for Excel), then its export form.
        /// </summary>
        private static void ExportReturn(string heading, string name, bool json, Func<string, string, UserInputParameters, Form> exportForm)
        {
            UserInputParameters period = AskPeriod();
            if (period == null)
                return;
            // When the return has no JSON form, the options dialog is skipped and the type stays
            // Excel.
            string fileType = "EXCEL";
            if (json)
                using (SelectExportOptionsUI options = new SelectExportOptionsUI(heading))
                {
                    if (options.ShowDialog() != DialogResult.OK)
                        return;
                    fileType = options.FileType;
                }
            // The name ends with the month and four-digit year of ToDate; a March period gives,
            // for example, "GSTR4_03" plus the year. The template name is passed even for JSON,
            // where AskSavePath ignores it.
            string savePath = AskSavePath(fileType, name + "_" + period.Period.ToDate.ToString("MMyyyy"), name + ".xlsx");
            if (savePath != null)
                OpenForm(exportForm(fileType, savePath, period));
        }

        private void ExportEWayBill()
        {
            // The header stays null unless EWayBillHeaderEntered is raised, so closing the header
            // dialog ends the export.
            EWayBillHeaderFields fields = null;
            using (EWayBillHeaderUI header = new EWayBillHeaderUI())
            {
                header.EWayBillHeaderEntered += (sender, e) => fields = e.EWayBillHeaderFields;
                header.ShowDialog();
            }
            if (fields == null)
                return;
            using (SelectExportOptionsUI options = new SelectExportOptionsUI("E-Way Bill"))
            {
                if (options.ShowDialog() != DialogResult.OK)
                    return;
                // The proposed name is stamped to the minute, so two exports in the same minute
                // propose the same file.
                string savePath = AskSavePath(options.FileType, "EWayBill_" + DateTime.Now.ToString("yyyyMMddHHmm"), "EWayBill.xlsx");
                if (savePath != null)
                    OpenForm(new EWayBillExcelExportUI(options.FileType, savePath, fields));
            }
        }

        private void ExportGSTR1()
        {
            UserInputParameters period = AskPeriod();
            if (period == null)
                return;
            using (SelectExportOptionsUI options = new SelectExportOptionsUI("GSTR-1", "V2", "V1", "IFF"))
            {
                if (options.ShowDialog() != DialogResult.OK)
                    return;
                // Only "V1" picks the V1 template; both "V2" and "IFF" get GSTR1_V2.xlsx. The
                // chosen version is still passed to the export form.
                string savePath = AskSavePath(options.FileType, "GSTR1_" + period.Period.ToDate.ToString("MMyyyy"), options.Version == "V1" ? "GSTR1_V1.xlsx" : "GSTR1_V2.xlsx");
                if (savePath != null)
                    OpenForm(new GSTR1ExcelExportUI(options.FileType, savePath, period, options.Version));
            }
        }

        /// <summary>The year's period, the GSTR-9 layout and choices, where to save, then the export.</summary>
        private void ExportGSTR9()
        {
            UserInputParameters input = AskPeriod();
            if (input == null)
                return;
            using (SelectGSTR9OptionsUI options = new SelectGSTR9OptionsUI())
            {
                if (options.ShowDialog() != DialogResult.OK)
                    return;
                // The GSTR-9 choices are stored on the same parameters object that carries the
                // period into the export form.
                input.GSTR9Parameters = options.GSTR9Parameters;
                // GSTR-9 is always Excel and is named by the year of ToDate. Its template comes
                // from the options dialog, not from the return name.
                string savePath = AskSavePath("EXCEL", "GSTR9_" + input.Period.ToDate.ToString("yyyy"), options.Template);
                if (savePath != null)
                    OpenForm(new GSTR9ExcelExportUI(savePath, input) { TemplateLayout = options.TemplateLayout });
            }
        }

        /// <summary>
        /// Reads the firm from the firm master of the program's own folder and fills every Firm.*
        /// field, both folders of ConnectionInfo and the two connection strings the table adapters
        /// use. An unknown code leaves them empty and gives false.
        /// </summary>
        public static bool LoadFirm(string firmCode)
        {
            // The main folder and its connection string are set before the firm master is read.
            UseMainFolder();
            DataSetStockist.FirmsDataTable firms = new DataSetStockist.FirmsDataTable();
            new DataSetStockistTableAdapters.FirmsTableAdapter().FillByFirmCode(firms, firmCode);
            // With no match, a detached new row supplies the values. It is never added, so
            // Rows.Count stays 0 and the method returns false.
            DataRow firm = firms.Rows.Count > 0 ? firms.Rows[0] : firms.NewRow();

            Firm.FirmCode = Convert.ToString(firm["firm_cd"]).Trim();
            Firm.FirmName = Convert.ToString(firm["firm_nm"]).Trim();
            Firm.FirmYear = Convert.ToString(firm["firm_yr"]).Trim();
            Firm.FirmGSTIN = Convert.ToString(firm["firm_gstin"]).Trim();
            Firm.FirmStateCode = Convert.ToString(firm["state_cd"]).Trim();
            Firm.FirmStateName = Convert.ToString(firm["state_nm"]).Trim();
            // For example, state code "27" with name "Maharashtra" gives "27-Maharashtra". An
            // empty code gives "" rather than a lone "-Name".
            Firm.FirmPOS = Firm.FirmStateCode == "" ? "" : Firm.FirmStateCode + "-" + Firm.FirmStateName;
            Firm.FirmCity = Convert.ToString(firm["firm_city"]).Trim();
            Firm.FirmPincode = Convert.ToString(firm["firm_pin"]).Trim();
            Firm.FirmAddress1 = Convert.ToString(firm["firm_add1"]).Trim();
            Firm.FirmAddress2 = Convert.ToString(firm["firm_add2"]).Trim();
            Firm.FirmAddress3 = Convert.ToString(firm["firm_add3"]).Trim();
            // The DBNull test must come first, because casting DBNull.Value to bool throws; a null
            // flag reads as false.
            Firm.FirmEstimate = firm["estimate"] != DBNull.Value && (bool)firm["estimate"];
            Firm.EInvoiceUsername = Convert.ToString(firm["ei_user"]).Trim();
            Firm.EInvoicePassword = Convert.ToString(firm["ei_pass"]).Trim();
            // The master writes the folder the Windows way (DATA2223\ZGM2223).
            string dataFolder = Convert.ToString(firm["data_dir"]).Trim().Replace('\\', Path.DirectorySeparatorChar);
            // The firm folder is relative to the main folder. An empty data_dir leaves the path
            // empty, and the connection string then has an empty Data Source.
            ConnectionInfo.FirmDataFolderPath = dataFolder == "" ? "" : Path.Combine(ConnectionInfo.MainFolderPath, dataFolder);
            // The setting is changed in memory only; no Save is called here.
            Properties.Settings.Default["ConnectionStringData"] = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath + ";";
            // The return value comes only from the row count, after all the static fields are set
            // either way.
            return firms.Rows.Count > 0;
        }

        /// <summary>The main folder, that of the firm master, is the program's own.</summary>
        internal static void UseMainFolder()
        {
            // Application.StartupPath is the folder of the running executable.
            ConnectionInfo.MainFolderPath = Application.StartupPath;
            Properties.Settings.Default["ConnectionStringPharma5"] = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.MainFolderPath + ";";
        }

        /// <summary>Adds one button to the menu that opens a job.</summary>
        private void AddMenuEntry(string text, Action open)
        {
            // Buttons have a fixed size and no docking, so the top-down FlowLayoutPanel stacks
            // them in one column and scrolls when they overflow.
            ALTAVEXButton button = new ALTAVEXButton { Text = text, Dock = DockStyle.None, Size = new Size(400, 34), Margin = new Padding(2) };
            button.Click += (sender, e) => open();
            menuPanel.Controls.Add(button);
        }

        private void ALTAVEXReportingHomeUI_Shown(object sender, EventArgs e)
        {
            // Shown runs once the form is on screen, so the warning appears over it and Close then
            // ends it.
            if (!_firmLoaded)
            {
                MessageBox.Show("This firm code is not in the firm master.", "JalsaVan", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the home screen from any control; returning true stops the key from
            // going further.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The heading is added after the Fill panel. The last-added control is docked first, so
        /// the heading takes the top strip and the panel gets the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.altavexHeadingBar1 = new ALTAVEXHeadingBar();
            this.menuPanel = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // altavexHeadingBar1
            // 
            this.altavexHeadingBar1.Dock = DockStyle.Top;
            this.altavexHeadingBar1.HeadingFont = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.altavexHeadingBar1.Name = "altavexHeadingBar1";
            this.altavexHeadingBar1.Size = new Size(1260, 48);
            // 
            // menuPanel
            // 
            this.menuPanel.AutoScroll = true;
            this.menuPanel.BackColor = Color.LightGray;
            this.menuPanel.Dock = DockStyle.Fill;
            this.menuPanel.Name = "menuPanel";
            this.menuPanel.Padding = new Padding(10);
            this.menuPanel.FlowDirection = FlowDirection.TopDown;
            // 
            // ALTAVEXReportingHomeUI
            // 
            this.ClientSize = new Size(1260, 900);
            this.WindowState = FormWindowState.Maximized;
            this.Controls.Add(this.menuPanel);
            this.Controls.Add(this.altavexHeadingBar1);
            this.Name = "ALTAVEXReportingHomeUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.ALTAVEXReportingHomeUI_Shown);
            this.ResumeLayout(false);
        }
    }
}
