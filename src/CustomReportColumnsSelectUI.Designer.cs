using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;


namespace JalsaVan
{
    public partial class CustomReportColumnsSelectUI : Form
    {
        public CustomReportColumnsSelectUI(string selectMode)
        {
            InitializeComponent();
            SetInitialUISettings();
            //Set select mode
            _selectMode = selectMode;

        }

        private void SetInitialUISettings()
        {
            // Get the available screen size
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;

            // Calculate the desired window size (60% width, 80% height)
            int windowWidth = (int)(screenWidth * 0.6);
            int windowHeight = (int)(screenHeight * 0.8);

            // Set the window size
            this.Size = new System.Drawing.Size(windowWidth, windowHeight);
            // Set the window position to the center of the available screen area
            this.CenterToScreen();

        }
        private string[] _availableColumns;

        //ESC for closing dialog
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {

                case Keys.Escape:
                    this.Close();
                    return (true);
                case Keys.Return:  // key press handler
                    if (!altavexButton3.ContainsFocus)
                    {
                        altavexButton3.Select();
                        return (true);
                    }
                    break;
                case Keys.Left:
                    if(listBox2.ContainsFocus) listBox1.Focus();
                    return (true);
                case Keys.Right:
                    if (listBox1.ContainsFocus) listBox2.Focus();
                    return (true);
                case Keys.Space:
                    if (listBox1.ContainsFocus)
                    {
                        altavexButton_Right_Click(this, EventArgs.Empty);
                        return (true);
                    }
                    if (listBox2.ContainsFocus)
                    {
                        altavexButton_Left_Click(this, EventArgs.Empty);
                        return (true);
                    }
                    break;
                case Keys.Add:
                    altavexButton_Down_Click(this, EventArgs.Empty);
                    return (true);
                case Keys.Subtract:
                    altavexButton_Up_Click(this, EventArgs.Empty);
                    return (true);
            }//end switch
            return base.ProcessCmdKey(ref msg, keyData);
        }


        //Columns
        private string[] SaleReportColumns = new string[] {
            SaleReportColumnNames.tax_code,
            SaleReportColumnNames.bill_type,
            SaleReportColumnNames.bill_no,
            SaleReportColumnNames.bill_date,
            SaleReportColumnNames.sale_rate,
            SaleReportColumnNames.qty,
            SaleReportColumnNames.qty_free,
            SaleReportColumnNames.qty_total,
            SaleReportColumnNames.gross_amt,
            SaleReportColumnNames.discount_amt,
            SaleReportColumnNames.scheme_amt,
            SaleReportColumnNames.taxable_amt,
            SaleReportColumnNames.gst_rate,
            SaleReportColumnNames.igst_amt,
            SaleReportColumnNames.sgst_amt,
            SaleReportColumnNames.cgst_amt,
            SaleReportColumnNames.gst_amt,
            SaleReportColumnNames.net_sale_amt,
            SaleReportColumnNames.item_code,
            SaleReportColumnNames.hsn_code,
            SaleReportColumnNames.item_name,
            SaleReportColumnNames.item_unit,
            SaleReportColumnNames.batch_no,
            SaleReportColumnNames.company_code,
            SaleReportColumnNames.company_name,
            SaleReportColumnNames.sales_manager_code,
            SaleReportColumnNames.sales_manager_name,
            SaleReportColumnNames.representative_code,
            SaleReportColumnNames.representative_name,
            SaleReportColumnNames.customer_code,
            SaleReportColumnNames.customer_name,
            SaleReportColumnNames.customer_gstin,
            SaleReportColumnNames.customer_pan,
            SaleReportColumnNames.customer_address1,
            SaleReportColumnNames.customer_address2,
            SaleReportColumnNames.customer_city,
            SaleReportColumnNames.customer_state_code,
            SaleReportColumnNames.customer_state,
            SaleReportColumnNames.customer_phone,
            SaleReportColumnNames.bill_month,
            SaleReportColumnNames.bill_amt,
            SaleReportColumnNames.cess_rate,
            SaleReportColumnNames.cess_amt,
            SaleReportColumnNames.qty_deal,
            SaleReportColumnNames.discount_rate,
            SaleReportColumnNames.mrp,
            SaleReportColumnNames.purchase_cost,
            SaleReportColumnNames.discount_special_rate,
            SaleReportColumnNames.discount_special_amt,
            SaleReportColumnNames.profit_margin_amt,
            SaleReportColumnNames.discount_total,
            SaleReportColumnNames.scheme_rate,
            SaleReportColumnNames.expiry,
            SaleReportColumnNames.dl_no1,
            SaleReportColumnNames.dl_no2,
            SaleReportColumnNames.stock_current,
            SaleReportColumnNames.stock_value,
            SaleReportColumnNames.customer_balance,
            SaleReportColumnNames.purchase_rate,
            SaleReportColumnNames.credit_days,
            SaleReportColumnNames.due_date,
            SaleReportColumnNames.overdue_days,
            SaleReportColumnNames.received_amt,
            SaleReportColumnNames.balance_amt,
            SaleReportColumnNames.item_gst_type,
            SaleReportColumnNames.purchase_cost_total,
            SaleReportColumnNames.group_code,
            SaleReportColumnNames.customer_area,
            SaleReportColumnNames.case_qty,
            SaleReportColumnNames.customer_id,
            SaleReportColumnNames.item_id,
            SaleReportColumnNames.add_amt_type1,
            SaleReportColumnNames.add_amt1,
            SaleReportColumnNames.less_amt_type1,
            SaleReportColumnNames.less_amt1
        };
        private string[] PurchaseReportColumns = new string[] {
            PurchaseReportColumnNames.tax_code,
            PurchaseReportColumnNames.bill_type,
            PurchaseReportColumnNames.receive_date,
            PurchaseReportColumnNames.receive_no,
            PurchaseReportColumnNames.bill_no,
            PurchaseReportColumnNames.bill_date,
            PurchaseReportColumnNames.purchase_rate,
            PurchaseReportColumnNames.qty,
            PurchaseReportColumnNames.qty_free,
            PurchaseReportColumnNames.qty_total,
            PurchaseReportColumnNames.gross_amt,
            PurchaseReportColumnNames.discount_amt,
            PurchaseReportColumnNames.scheme_amt,
            PurchaseReportColumnNames.taxable_amt,
            PurchaseReportColumnNames.gst_rate,
            PurchaseReportColumnNames.igst_amt,
            PurchaseReportColumnNames.sgst_amt,
            PurchaseReportColumnNames.cgst_amt,
            PurchaseReportColumnNames.gst_amt,
            PurchaseReportColumnNames.net_amt,
            PurchaseReportColumnNames.item_code,
            PurchaseReportColumnNames.hsn_code,
            PurchaseReportColumnNames.item_name,
            PurchaseReportColumnNames.item_unit,
            PurchaseReportColumnNames.batch_no,
            PurchaseReportColumnNames.company_code,
            PurchaseReportColumnNames.company_name,
            PurchaseReportColumnNames.supplier_code,
            PurchaseReportColumnNames.supplier_name,
            PurchaseReportColumnNames.supplier_gstin,
            PurchaseReportColumnNames.supplier_pan,
            PurchaseReportColumnNames.supplier_address1,
            PurchaseReportColumnNames.supplier_address2,
            PurchaseReportColumnNames.supplier_city,
            PurchaseReportColumnNames.supplier_state_code,
            PurchaseReportColumnNames.supplier_state,
            PurchaseReportColumnNames.supplier_phone,
            PurchaseReportColumnNames.bill_month,
            PurchaseReportColumnNames.receive_month,
            PurchaseReportColumnNames.bill_amt,
            PurchaseReportColumnNames.cess_rate,
            PurchaseReportColumnNames.cess_amt,
            PurchaseReportColumnNames.qty_deal,
            PurchaseReportColumnNames.discount_rate,
            PurchaseReportColumnNames.discount_total,
            PurchaseReportColumnNames.purchase_cost,
            PurchaseReportColumnNames.mrp,
            PurchaseReportColumnNames.expiry,
            PurchaseReportColumnNames.dl_no1,
            PurchaseReportColumnNames.dl_no2,
            PurchaseReportColumnNames.stock_current,
            PurchaseReportColumnNames.stock_value,
            PurchaseReportColumnNames.supplier_balance,
            PurchaseReportColumnNames.item_gst_type,
            PurchaseReportColumnNames.group_code,
            PurchaseReportColumnNames.supplier_area,
            PurchaseReportColumnNames.add_amt_type1,
            PurchaseReportColumnNames.add_amt1,
            PurchaseReportColumnNames.add_amt_type2,
            PurchaseReportColumnNames.add_amt2,
            PurchaseReportColumnNames.less_amt_type1,
            PurchaseReportColumnNames.less_amt1,
            PurchaseReportColumnNames.less_amt_type2,
            PurchaseReportColumnNames.less_amt2,
            PurchaseReportColumnNames.sale_net_rate,
            PurchaseReportColumnNames.sale_net_amt
        };
        private string[] CreditNoteCustReportColumns = new string[] {
            CreditNoteCustReportColumnNames.tax_code,
            CreditNoteCustReportColumnNames.credit_note_no,
            CreditNoteCustReportColumnNames.credit_note_date,
            CreditNoteCustReportColumnNames.ref_bill_date,
            CreditNoteCustReportColumnNames.ref_bill_no,
            CreditNoteCustReportColumnNames.rate,
            CreditNoteCustReportColumnNames.qty,
            CreditNoteCustReportColumnNames.qty_free,
            CreditNoteCustReportColumnNames.qty_total,
            CreditNoteCustReportColumnNames.gross_amt,
            CreditNoteCustReportColumnNames.discount_amt,
            CreditNoteCustReportColumnNames.taxable_amt,
            CreditNoteCustReportColumnNames.gst_rate,
            CreditNoteCustReportColumnNames.igst_amt,
            CreditNoteCustReportColumnNames.sgst_amt,
            CreditNoteCustReportColumnNames.cgst_amt,
            CreditNoteCustReportColumnNames.gst_amt,
            CreditNoteCustReportColumnNames.net_amt,
            CreditNoteCustReportColumnNames.item_code,
            CreditNoteCustReportColumnNames.hsn_code,
            CreditNoteCustReportColumnNames.item_name,
            CreditNoteCustReportColumnNames.item_unit,
            CreditNoteCustReportColumnNames.batch_no,
            CreditNoteCustReportColumnNames.expiry,
            CreditNoteCustReportColumnNames.company_code,
            CreditNoteCustReportColumnNames.company_name,
            CreditNoteCustReportColumnNames.sales_manager_code,
            CreditNoteCustReportColumnNames.sales_manager_name,
            CreditNoteCustReportColumnNames.representative_code,
            CreditNoteCustReportColumnNames.representative_name,
            CreditNoteCustReportColumnNames.customer_code,
            CreditNoteCustReportColumnNames.customer_name,
            CreditNoteCustReportColumnNames.customer_gstin,
            CreditNoteCustReportColumnNames.customer_pan,
            CreditNoteCustReportColumnNames.customer_address1,
            CreditNoteCustReportColumnNames.customer_address2,
            CreditNoteCustReportColumnNames.customer_city,
            CreditNoteCustReportColumnNames.customer_state_code,
            CreditNoteCustReportColumnNames.customer_state,
            CreditNoteCustReportColumnNames.customer_phone,
            CreditNoteCustReportColumnNames.credit_note_month,
            CreditNoteCustReportColumnNames.credit_note_amt,
            CreditNoteCustReportColumnNames.qty_deal,
            CreditNoteCustReportColumnNames.discount_rate,
            CreditNoteCustReportColumnNames.mrp,
            CreditNoteCustReportColumnNames.purchase_cost,
            CreditNoteCustReportColumnNames.dl_no1,
            CreditNoteCustReportColumnNames.dl_no2,
            CreditNoteCustReportColumnNames.remark,
            CreditNoteCustReportColumnNames.stock_update,
            CreditNoteCustReportColumnNames.cess_rate,
            CreditNoteCustReportColumnNames.cess_amt,
            CreditNoteCustReportColumnNames.item_gst_type,
            CreditNoteCustReportColumnNames.group_code,
            CreditNoteCustReportColumnNames.customer_area
        };
        private string[] DebitNoteSuppReportColumns = new string[] {
            DebitNoteSuppReportColumnNames.tax_code,
            DebitNoteSuppReportColumnNames.debit_note_no,
            DebitNoteSuppReportColumnNames.debit_note_date,
            DebitNoteSuppReportColumnNames.ref_bill_no,
            DebitNoteSuppReportColumnNames.ref_bill_date,
            DebitNoteSuppReportColumnNames.rate,
            DebitNoteSuppReportColumnNames.qty,
            DebitNoteSuppReportColumnNames.qty_free,
            DebitNoteSuppReportColumnNames.qty_total,
            DebitNoteSuppReportColumnNames.gross_amt,
            DebitNoteSuppReportColumnNames.discount_amt,
            DebitNoteSuppReportColumnNames.taxable_amt,
            DebitNoteSuppReportColumnNames.gst_rate,
            DebitNoteSuppReportColumnNames.igst_amt,
            DebitNoteSuppReportColumnNames.sgst_amt,
            DebitNoteSuppReportColumnNames.cgst_amt,
            DebitNoteSuppReportColumnNames.gst_amt,
            DebitNoteSuppReportColumnNames.net_amt,
            DebitNoteSuppReportColumnNames.item_code,
            DebitNoteSuppReportColumnNames.hsn_code,
            DebitNoteSuppReportColumnNames.item_name,
            DebitNoteSuppReportColumnNames.item_unit,
            DebitNoteSuppReportColumnNames.batch_no,
            DebitNoteSuppReportColumnNames.company_code,
            DebitNoteSuppReportColumnNames.company_name,
            DebitNoteSuppReportColumnNames.supplier_code,
            DebitNoteSuppReportColumnNames.supplier_name,
            DebitNoteSuppReportColumnNames.supplier_gstin,
            DebitNoteSuppReportColumnNames.supplier_pan,
            DebitNoteSuppReportColumnNames.supplier_address1,
            DebitNoteSuppReportColumnNames.supplier_address2,
            DebitNoteSuppReportColumnNames.supplier_city,
            DebitNoteSuppReportColumnNames.supplier_state_code,
            DebitNoteSuppReportColumnNames.supplier_state,
            DebitNoteSuppReportColumnNames.supplier_phone,
            DebitNoteSuppReportColumnNames.debit_note_month,
            DebitNoteSuppReportColumnNames.debit_note_amt,
            DebitNoteSuppReportColumnNames.qty_deal,
            DebitNoteSuppReportColumnNames.discount_rate,
            DebitNoteSuppReportColumnNames.mrp,
            DebitNoteSuppReportColumnNames.expiry,
            DebitNoteSuppReportColumnNames.dl_no1,
            DebitNoteSuppReportColumnNames.dl_no2,
            DebitNoteSuppReportColumnNames.stock_update,
            DebitNoteSuppReportColumnNames.remark,
            DebitNoteSuppReportColumnNames.cess_rate,
            DebitNoteSuppReportColumnNames.cess_amt,
            DebitNoteSuppReportColumnNames.item_gst_type,
            DebitNoteSuppReportColumnNames.group_code,
            DebitNoteSuppReportColumnNames.supplier_area
        };
        private string[] ProductReportColumns = new string[] {
            ProductReportColumnNames.barcode,
            ProductReportColumnNames.cess_rate,
            ProductReportColumnNames.company_code,
            ProductReportColumnNames.company_mail1,
            ProductReportColumnNames.company_mail2,
            ProductReportColumnNames.company_name,
            ProductReportColumnNames.creation_date,
            ProductReportColumnNames.discount_A,
            ProductReportColumnNames.discount_B,
            ProductReportColumnNames.discount_c,
            ProductReportColumnNames.firm_code,
            ProductReportColumnNames.group_code,
            ProductReportColumnNames.group_schedule,
            ProductReportColumnNames.gst_rate,
            ProductReportColumnNames.gst_type,
            ProductReportColumnNames.hsn_code,
            ProductReportColumnNames.item_code,
            ProductReportColumnNames.item_name,
            ProductReportColumnNames.last_net_sale_rate,
            ProductReportColumnNames.last_purchase_bill_date,
            ProductReportColumnNames.last_purchase_bill_no,
            ProductReportColumnNames.last_purchase_cost,
            ProductReportColumnNames.last_purchase_rate,
            ProductReportColumnNames.last_sale_bill_date,
            ProductReportColumnNames.last_sale_bill_no,
            ProductReportColumnNames.last_sale_rate,
            ProductReportColumnNames.last_sale_rate_A,
            ProductReportColumnNames.last_sale_rate_B,
            ProductReportColumnNames.last_sale_rate_C,
            ProductReportColumnNames.mrp,
            ProductReportColumnNames.nil_type,
            ProductReportColumnNames.order_date,
            ProductReportColumnNames.order_qty,
            ProductReportColumnNames.pack_box,
            ProductReportColumnNames.pack_case,
            ProductReportColumnNames.pack_unit,
            ProductReportColumnNames.qty_in,
            ProductReportColumnNames.qty_out,
            ProductReportColumnNames.stock_current_qty,
            ProductReportColumnNames.stock_current_value,
            ProductReportColumnNames.stock_opening_qty,
            ProductReportColumnNames.unit,
            ProductReportColumnNames.content
        };
        private string[] ReceiptReportColumns = new string[] {
            ReceiptReportColumnNames.amount_credit,
            ReceiptReportColumnNames.amount_credit_adjust,
            ReceiptReportColumnNames.amount_credit_crn,
            ReceiptReportColumnNames.amount_credit_opening,
            ReceiptReportColumnNames.amount_debit,
            ReceiptReportColumnNames.amount_debit_adjust,
            ReceiptReportColumnNames.amount_debit_crn,
            ReceiptReportColumnNames.amount_debit_opening,
            ReceiptReportColumnNames.bank_name,
            ReceiptReportColumnNames.bill_date,
            ReceiptReportColumnNames.bill_no,
            ReceiptReportColumnNames.bill_type,
            ReceiptReportColumnNames.customer_address1,
            ReceiptReportColumnNames.customer_address2,
            ReceiptReportColumnNames.customer_area,
            ReceiptReportColumnNames.customer_balance,
            ReceiptReportColumnNames.customer_city,
            ReceiptReportColumnNames.customer_code,
            ReceiptReportColumnNames.customer_gstin,
            ReceiptReportColumnNames.customer_mobile,
            ReceiptReportColumnNames.customer_name,
            ReceiptReportColumnNames.customer_pan,
            ReceiptReportColumnNames.customer_phone,
            ReceiptReportColumnNames.customer_state_code,
            ReceiptReportColumnNames.dl_no1,
            ReceiptReportColumnNames.dl_no2,
            ReceiptReportColumnNames.particular,
            ReceiptReportColumnNames.receipt_date,
            ReceiptReportColumnNames.receipt_type,
            ReceiptReportColumnNames.representative_code,
            ReceiptReportColumnNames.representative_name,
            ReceiptReportColumnNames.receipt_amount,

        };
        private string[] PaymentReportColumns = new string[] {
            PaymentReportColumnNames.amount_credit,
            PaymentReportColumnNames.amount_credit_adjust,
            PaymentReportColumnNames.amount_credit_drn,
            PaymentReportColumnNames.amount_credit_opening,
            PaymentReportColumnNames.amount_debit,
            PaymentReportColumnNames.amount_debit_adjust,
            PaymentReportColumnNames.amount_debit_drn,
            PaymentReportColumnNames.amount_debit_opening,
            PaymentReportColumnNames.bank_name,
            PaymentReportColumnNames.bill_no,
            PaymentReportColumnNames.bill_type,
            PaymentReportColumnNames.receive_date,
            PaymentReportColumnNames.receive_no,
            PaymentReportColumnNames.supplier_address1,
            PaymentReportColumnNames.supplier_address2,
            PaymentReportColumnNames.supplier_area,
            PaymentReportColumnNames.supplier_balance,
            PaymentReportColumnNames.supplier_city,
            PaymentReportColumnNames.supplier_code,
            PaymentReportColumnNames.supplier_gstin,
            PaymentReportColumnNames.supplier_name,
            PaymentReportColumnNames.supplier_pan,
            PaymentReportColumnNames.supplier_phone,
            PaymentReportColumnNames.supplier_state_code,
            PaymentReportColumnNames.dl_no1,
            PaymentReportColumnNames.dl_no2,
            PaymentReportColumnNames.particular,
            PaymentReportColumnNames.payment_date,
            PaymentReportColumnNames.payment_type,
            PaymentReportColumnNames.payment_amount,
        };
        private string[]  PartySalePurchaseReportColumns = new string[]{
            PartySalePurchReportColumnNames.txn_type,
            PartySalePurchReportColumnNames.tax_code,
            PartySalePurchReportColumnNames.bill_type,
            PartySalePurchReportColumnNames.receive_no,
            PartySalePurchReportColumnNames.bill_no,
            PartySalePurchReportColumnNames.receive_date,
            PartySalePurchReportColumnNames.bill_date,
            PartySalePurchReportColumnNames.rate,
            PartySalePurchReportColumnNames.qty,
            PartySalePurchReportColumnNames.qty_free,
            PartySalePurchReportColumnNames.qty_deal,
            PartySalePurchReportColumnNames.qty_total,
            PartySalePurchReportColumnNames.gross_amt,
            PartySalePurchReportColumnNames.discount_rate,
            PartySalePurchReportColumnNames.discount_amt,
            PartySalePurchReportColumnNames.scheme_rate,
            PartySalePurchReportColumnNames.scheme_amt,
            PartySalePurchReportColumnNames.discount_special_rate,
            PartySalePurchReportColumnNames.discount_special_amt,
            PartySalePurchReportColumnNames.discount_total,
            PartySalePurchReportColumnNames.taxable_amt,
            PartySalePurchReportColumnNames.gst_rate,
            PartySalePurchReportColumnNames.igst_amt,
            PartySalePurchReportColumnNames.sgst_amt,
            PartySalePurchReportColumnNames.cgst_amt,
            PartySalePurchReportColumnNames.gst_amt,
            PartySalePurchReportColumnNames.cess_rate,
            PartySalePurchReportColumnNames.cess_amt,
            PartySalePurchReportColumnNames.net_amt,
            PartySalePurchReportColumnNames.bill_amt,
            PartySalePurchReportColumnNames.item_code,
            PartySalePurchReportColumnNames.hsn_code,
            PartySalePurchReportColumnNames.item_name,
            PartySalePurchReportColumnNames.item_unit,
            PartySalePurchReportColumnNames.batch_no,
            PartySalePurchReportColumnNames.mrp,
            PartySalePurchReportColumnNames.expiry,
            PartySalePurchReportColumnNames.item_gst_type,
            PartySalePurchReportColumnNames.company_code,
            PartySalePurchReportColumnNames.company_name,
            PartySalePurchReportColumnNames.party_code,
            PartySalePurchReportColumnNames.party_name,
            PartySalePurchReportColumnNames.party_gstin,
            PartySalePurchReportColumnNames.party_address1,
            PartySalePurchReportColumnNames.party_address2,
            PartySalePurchReportColumnNames.party_city,
            PartySalePurchReportColumnNames.party_state_code,
            PartySalePurchReportColumnNames.party_state,
            PartySalePurchReportColumnNames.party_phone,
        };
        private string[] PartyStatementReportColumns = new string[]{
            PartyStatementReportColumnNames.txn_type,
            PartyStatementReportColumnNames.doc_type,
            PartyStatementReportColumnNames.doc_no,
            PartyStatementReportColumnNames.doc_date,
            PartyStatementReportColumnNames.dr_amt,
            PartyStatementReportColumnNames.cr_amt,
            PartyStatementReportColumnNames.party_code,
            PartyStatementReportColumnNames.party_name,
            PartyStatementReportColumnNames.party_gstin,
            PartyStatementReportColumnNames.party_address1,
            PartyStatementReportColumnNames.party_address2,
            PartyStatementReportColumnNames.party_city,
            PartyStatementReportColumnNames.party_state_code,
            PartyStatementReportColumnNames.party_phone,
            PartyStatementReportColumnNames.closing_balance,
        };
        //Filters
        private string[] SaleReportFilters = new string[] {
            ReportParameterType.CUSTOMER.ToString(),
            ReportParameterType.COMPANY.ToString(),
            ReportParameterType.GST_RATE.ToString(),
            ReportParameterType.HSN.ToString(),
            ReportParameterType.ITEMS.ToString(),
            ReportParameterType.REPRESENTATIVE.ToString(),
            ReportParameterType.SALES_MANAGER.ToString(),
            ReportParameterType.SALE_SERIES.ToString(),
            ReportParameterType.ITEM_GROUP.ToString(),
            ReportParameterType.CUSTOMER_AREA.ToString(),
        };
        private string[] PurchaseReportFilters = new string[] {
            ReportParameterType.COMPANY.ToString(),
            ReportParameterType.GST_RATE.ToString(),
            ReportParameterType.HSN.ToString(),
            ReportParameterType.ITEMS.ToString(),
            ReportParameterType.PURCHASE_SERIES.ToString(),
            ReportParameterType.SUPPLIER.ToString(),
            ReportParameterType.ITEM_GROUP.ToString(),
            ReportParameterType.SUPPLIER_AREA.ToString(),
        };
        private string[] CreditNoteCustReportFilters = new string[] {
            ReportParameterType.CUSTOMER.ToString(),
            ReportParameterType.COMPANY.ToString(),
            ReportParameterType.GST_RATE.ToString(),
            ReportParameterType.HSN.ToString(),
            ReportParameterType.ITEMS.ToString(),
            ReportParameterType.REPRESENTATIVE.ToString(),
            ReportParameterType.SALES_MANAGER.ToString(),
            ReportParameterType.ITEM_GROUP.ToString(),
            ReportParameterType.CUSTOMER_AREA.ToString(),
        };
        private string[] DebitNoteSuppReportFilters = new string[] {
            ReportParameterType.COMPANY.ToString(),
            ReportParameterType.GST_RATE.ToString(),
            ReportParameterType.HSN.ToString(),
            ReportParameterType.ITEMS.ToString(),
            ReportParameterType.SUPPLIER.ToString(),
            ReportParameterType.ITEM_GROUP.ToString(),
            ReportParameterType.SUPPLIER_AREA.ToString(),
        };
        private string[] ProductReportFilters = new string[] {
            ReportParameterType.COMPANY.ToString(),
            ReportParameterType.GST_RATE.ToString(),
            ReportParameterType.HSN.ToString(),
            ReportParameterType.ITEMS.ToString(),
            ReportParameterType.ITEM_GROUP.ToString(),
        };
        private string[] ReceiptReportFilters = new string[] {
            ReportParameterType.CUSTOMER.ToString(),
            ReportParameterType.REPRESENTATIVE.ToString(),
            ReportParameterType.SALE_SERIES.ToString(),
            ReportParameterType.CUSTOMER_AREA.ToString(),
        };
        private string[] PaymentReportFilters = new string[] {
            ReportParameterType.SUPPLIER.ToString(),
            ReportParameterType.PURCHASE_SERIES.ToString(),
            ReportParameterType.SUPPLIER_AREA.ToString(),
        };
        private string[] PartySalePurchaseReportFilters = new string[] {
            ReportParameterType.COMPANY.ToString(),
            ReportParameterType.GST_RATE.ToString(),
            ReportParameterType.HSN.ToString(),
            ReportParameterType.ITEMS.ToString(),
            ReportParameterType.PARTY.ToString(),
        };
        private string[] PartyStatementReportFilters = new string[] {
            ReportParameterType.CUSTOMER.ToString(),
            ReportParameterType.SUPPLIER.ToString(),
            ReportParameterType.PARTY.ToString(),
        };

        private string _selectMode = "";

        public EventHandler CustomReportSaved;

        //Events ------------------------

        private void CustomReportColumnsSelectUI_Load(object sender, EventArgs e)
        {

            try
            {
                switch (_selectMode)
                {
                    case "COLUMNS":
                        //Load columns
                        //Selection mode
                        if (CustomReportConfig.Type == "SALE")
                        {
                            altavexHeadingBar1.HeadingText = "Select Sale Report Columns";
                            _availableColumns = SaleReportColumns;
                        }
                        else if (CustomReportConfig.Type == "PURCHASE")
                        {
                            altavexHeadingBar1.HeadingText = "Select Purchase Report Columns";
                            _availableColumns = PurchaseReportColumns;
                        }
                        else if (CustomReportConfig.Type == "CREDITNOTECUST")
                        {
                            altavexHeadingBar1.HeadingText = "Select Credit Note Report Columns";
                            _availableColumns = CreditNoteCustReportColumns;
                        }
                        else if (CustomReportConfig.Type == "DEBITNOTESUPP")
                        {
                            altavexHeadingBar1.HeadingText = "Select Debit Note Report Columns";
                            _availableColumns = DebitNoteSuppReportColumns;
                        }
                        else if (CustomReportConfig.Type == "PRODUCT")
                        {
                            altavexHeadingBar1.HeadingText = "Select Product Report Columns";
                            _availableColumns = ProductReportColumns;
                        }
                        else if (CustomReportConfig.Type == "RECEIPT")
                        {
                            altavexHeadingBar1.HeadingText = "Select Receipt Report Columns";
                            _availableColumns = ReceiptReportColumns;
                        }
                        else if (CustomReportConfig.Type == "PAYMENT")
                        {
                            altavexHeadingBar1.HeadingText = "Select Payment Report Columns";
                            _availableColumns = PaymentReportColumns;
                        }
                        else if (CustomReportConfig.Type == "PARTYSALEPURCH")
                        {
                            altavexHeadingBar1.HeadingText = "Select Sale Purchase Report Columns";
                            _availableColumns = PartySalePurchaseReportColumns;
                        }
                        else if (CustomReportConfig.Type == "PARTYSTATEMENT")
                        {
                            altavexHeadingBar1.HeadingText = "Select Party Statement Report Columns";
                            _availableColumns = PartyStatementReportColumns;
                        }
                        break;
                    case "FILTERS":
                        //Load filters
                        //Selection mode
                        if (CustomReportConfig.Type == "SALE")
                        {
                            altavexHeadingBar1.HeadingText = "Select Sale Report Filters";
                            _availableColumns = SaleReportFilters;
                        }
                        else if (CustomReportConfig.Type == "PURCHASE")
                        {
                            altavexHeadingBar1.HeadingText = "Select Purchase Report Filters";
                            _availableColumns = PurchaseReportFilters;
                        }
                        else if (CustomReportConfig.Type == "CREDITNOTECUST")
                        {
                            altavexHeadingBar1.HeadingText = "Select Credit Note Report Filters";
                            _availableColumns = CreditNoteCustReportFilters;
                        }
                        else if (CustomReportConfig.Type == "DEBITNOTESUPP")
                        {
                            altavexHeadingBar1.HeadingText = "Select Debit Note Report Filters";
                            _availableColumns = DebitNoteSuppReportFilters;
                        }
                        else if (CustomReportConfig.Type == "PRODUCT")
                        {
                            altavexHeadingBar1.HeadingText = "Select Product Report Filters";
                            _availableColumns = ProductReportFilters;
                        }
                        else if (CustomReportConfig.Type == "RECEIPT")
                        {
                            altavexHeadingBar1.HeadingText = "Select Receipt Report Filters";
                            _availableColumns = ReceiptReportFilters;
                        }
                        else if (CustomReportConfig.Type == "PAYMENT")
                        {
                            altavexHeadingBar1.HeadingText = "Select Payment Report Filters";
                            _availableColumns = PaymentReportFilters;
                        }
                        else if (CustomReportConfig.Type == "PARTYSALEPURCH")
                        {
                            altavexHeadingBar1.HeadingText = "Select Sale Purchase Report Filters";
                            _availableColumns = PartySalePurchaseReportFilters;
                        }
                        else if (CustomReportConfig.Type == "PARTYSTATEMENT")
                        {
                            altavexHeadingBar1.HeadingText = "Select Party Statement Report Filters";
                            _availableColumns = PartyStatementReportFilters;
                        }
                        label1.Text = "Available Filters";
                        label2.Text = "Report Filters";
                        break;
                }

                // Convert all elements in availableColumns to uppercase
                for (int i = 0; i < _availableColumns.Length; i++)
                {
                    _availableColumns[i] = _availableColumns[i].ToUpper();
                }
                listBox1.Items.AddRange(_availableColumns);

                //Set selected index
                listBox1.SelectedIndex = 0;
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
        }
        private void altavexButton_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                string[] selectedItems = new string[listBox2.Items.Count];
                for(int i = 0; i < listBox2.Items.Count; i++)
                {
                    selectedItems[i] = listBox2.Items[i].ToString();
                }
                
               
                
                if (selectedItems == null || selectedItems.Count() == 0)
                {
                    MessageBox.Show("Select Items", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if(_selectMode == "FILTERS")
                {
                    //No of filter should be 3
                    if (listBox2.Items.Count < 3)
                    {
                        MessageBox.Show("Select 3 filters.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    //Save config
                    CustomReportConfig.Filters = selectedItems;
                    CustomReportSaveUI saveUI = new CustomReportSaveUI();
                    saveUI.CustomReportSaved += CustomReportSaveUI_CustomReportSaved;
                    saveUI.ShowDialog();
                    saveUI.Dispose();
                }else if(_selectMode == "COLUMNS"){
                    if (listBox2.Items.Count > 0)
                    {
                        //Save config
                        CustomReportConfig.Columns = selectedItems;
                        //Select next filters
                        CustomReportColumnsSelectUI filtersUI = new CustomReportColumnsSelectUI("FILTERS");
                        filtersUI.CustomReportSaved += CustomReportSaveUI_CustomReportSaved;
                        filtersUI.ShowDialog();
                        filtersUI.Dispose();
                    }
                }
            }catch(Exception ex) { MessageBox.Show(ex.ToString()); }

        }
        private void CustomReportSaveUI_CustomReportSaved(object sender, EventArgs e)
        {
            // Close first: Mono ignores Close on a form that a dialog still disables, as this
            // one's parent is until this one closes. Then raise the event to notify the parent.
            this.Close();
            CustomReportSaved?.Invoke(this, EventArgs.Empty);
        }
        private void altavexButton_Right_Click(object sender, EventArgs e)
        {
            try
            {
                //Check filter count
                if (_selectMode == "FILTERS" && listBox2.Items.Count == 3) //only 3 filter allowed
                {
                    MessageBox.Show("You can select only 3 filters.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                Object item = listBox1.SelectedItem;
                int currentIndex = listBox1.SelectedIndex;
                
                listBox2.Items.Add(item);
                listBox1.Items.Remove(item);
                listBox2.SelectedItem = item;
                try
                {
                    if (currentIndex == listBox1.Items.Count)
                        listBox1.SelectedIndex = currentIndex - 1;
                    else
                        listBox1.SelectedIndex = currentIndex;
                }
                catch { }
                if (listBox1.Items.Count > 0)
                    listBox1.Select();
                else
                    listBox2.Select();
            }
            catch { }
        }
        private void altavexButton_Left_Click(object sender, EventArgs e)
        {
            try
            {

                Object item = listBox2.SelectedItem;
                int currentIndex = listBox2.SelectedIndex;

                listBox1.Items.Add(item);
                listBox2.Items.Remove(item);
                listBox1.SelectedItem = item;
                try
                {
                    if (currentIndex == listBox2.Items.Count)
                        listBox2.SelectedIndex = currentIndex - 1;
                    else
                        listBox2.SelectedIndex = currentIndex;
                }
                catch { }
                if (listBox2.Items.Count > 0)
                    listBox2.Select();
                else
                    listBox1.Select();
            }
            catch { }
        }
        private void altavexButton_Up_Click(object sender, EventArgs e)
        {
            listBox2.Select();
            MoveListBox2Item(-1);
        }

        private void altavexButton_Down_Click(object sender, EventArgs e)
        {
            listBox2.Select();
            MoveListBox2Item(1);
        }
        public void MoveListBox2Item(int direction)
        {
            try
            {
                // Check if selection is valid
                if (listBox2.SelectedItem == null || listBox2.SelectedIndex < 0)
                    return;

                int newIndex = listBox2.SelectedIndex + direction;

                // Check if move is possible
                if (newIndex < 0 || newIndex >= listBox2.Items.Count)
                    return;

                object selectedItem = listBox2.SelectedItem;

                listBox2.Items.Remove(selectedItem);
                listBox2.Items.Insert(newIndex, selectedItem);

                listBox2.SetSelected(newIndex, true);
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
        }

        private void listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                ListBox listbox = sender as ListBox;
                e.DrawBackground();
                bool isSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
                int index = e.Index;
                if (index >= 0 && index < listbox.Items.Count)
                {
                    Graphics g = e.Graphics;
                    if (listbox.ContainsFocus)
                    {
                        SolidBrush backgroundColorBrush = new SolidBrush(isSelected ? SystemColors.Highlight : Color.White);
                        g.FillRectangle(backgroundColorBrush, e.Bounds);
                        string itemText = listbox.Items[index].ToString();

                        // Set the font color based on the item's state
                        SolidBrush itemTextColor = isSelected ? new SolidBrush(Color.White) : new SolidBrush(Color.Black);
                        g.DrawString(itemText, e.Font, itemTextColor, listbox.GetItemRectangle(index).Location);
                        backgroundColorBrush.Dispose();
                        itemTextColor.Dispose();
                    }
                    else
                    {
                        SolidBrush backgroundColorBrush = new SolidBrush(isSelected ? Color.Gray : Color.White);
                        g.FillRectangle(backgroundColorBrush, e.Bounds);
                        string itemText = listbox.Items[index].ToString();
                        // Set the font color based on the item's state
                        SolidBrush itemTextColor = isSelected ? new SolidBrush(Color.White) : new SolidBrush(Color.Black);
                        g.DrawString(itemText, e.Font, itemTextColor, listbox.GetItemRectangle(index).Location);
                        backgroundColorBrush.Dispose();
                        itemTextColor.Dispose();
                    }
                }
                e.DrawFocusRectangle();
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
        }
    }

}
