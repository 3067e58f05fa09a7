/*
 * Nine internal static classes hold, one class per report result set, the string keys used to name
 * or look up that report's columns. Every field is a public static string whose value is spelled
 * exactly like the field, case included. A name shared by several reports holds the same string in
 * each class, so two classes give the same key for a shared column, while each class still lists
 * only the columns of its own report. The classes hold no methods or shared state, and no call
 * order is needed beyond the language's static field initialization before first use.
 */
namespace JalsaVan
{
    /// <summary>
    /// Column names of the sale report result set.
    /// </summary>
    internal static class SaleReportColumnNames
    {
        /// <summary>
        /// The field is static but not readonly or const, so an assignment anywhere in the assembly
        /// changes the key every later lookup through this class receives. Keeping each value
        /// identical to its field name makes a name in source match the column it selects.
        /// </summary>
        public static string tax_code = "tax_code";
        public static string bill_type = "bill_type";
        public static string bill_no = "bill_no";
        /// <summary>
        /// Bill date and bill month below are separate keys, so a report showing both has two
        /// columns and never derives one key from the other.
        /// </summary>
        public static string bill_date = "bill_date";
        /// <summary>
        /// The rate column is keyed sale_rate here, while the credit and debit note classes and the
        /// party sale and purchase class use the bare key rate. Code reading both reports cannot
        /// share one key for it.
        /// </summary>
        public static string sale_rate = "sale_rate";
        public static string qty = "qty";
        public static string qty_free = "qty_free";
        /// <summary>
        /// The three quantity keys qty, qty_free and qty_total are plain names. Any relation
        /// between their values is set by whatever fills the result set, not by this class.
        /// </summary>
        public static string qty_total = "qty_total";
        public static string gross_amt = "gross_amt";
        public static string discount_amt = "discount_amt";
        public static string scheme_amt = "scheme_amt";
        public static string taxable_amt = "taxable_amt";
        public static string gst_rate = "gst_rate";
        /// <summary>
        /// The four tax amount keys igst_amt, sgst_amt, cgst_amt and gst_amt are listed side by
        /// side, and this class keeps no rule tying their values together.
        /// </summary>
        public static string igst_amt = "igst_amt";
        public static string sgst_amt = "sgst_amt";
        public static string cgst_amt = "cgst_amt";
        public static string gst_amt = "gst_amt";
        /// <summary>
        /// The net amount key here is net_sale_amt, while the purchase, credit note and debit note
        /// classes use net_amt, and the purchase class adds sale_net_amt with the words in a
        /// different order. Swapping one for another selects a different column or none.
        /// </summary>
        public static string net_sale_amt = "net_sale_amt";
        public static string item_code = "item_code";
        public static string hsn_code = "hsn_code";
        public static string item_name = "item_name";
        public static string item_unit = "item_unit";
        public static string batch_no = "batch_no";
        public static string company_code = "company_code";
        public static string company_name = "company_name";
        public static string sales_manager_code = "sales_manager_code";
        public static string sales_manager_name = "sales_manager_name";
        public static string representative_code = "representative_code";
        public static string representative_name = "representative_name";
        /// <summary>
        /// The customer block uses the customer_ prefix. The purchase and debit note classes give
        /// the same fields under a supplier_ prefix, and the two party classes under party_, so no
        /// key in this block matches those classes.
        /// </summary>
        public static string customer_code = "customer_code";
        public static string customer_name = "customer_name";
        public static string customer_gstin = "customer_gstin";
        public static string customer_pan = "customer_pan";
        public static string customer_address1 = "customer_address1";
        public static string customer_address2 = "customer_address2";
        public static string customer_city = "customer_city";
        public static string customer_state_code = "customer_state_code";
        public static string customer_state = "customer_state";
        public static string customer_phone = "customer_phone";
        public static string customer_area = "customer_area";
        /// <summary>
        /// The month key sits apart from bill_date. A consumer grouping by month reads this column
        /// by name and does not depend on the date column.
        /// </summary>
        public static string bill_month = "bill_month";
        public static string bill_amt = "bill_amt";
        public static string cess_amt = "cess_amt";
        public static string cess_rate = "cess_rate";
        public static string qty_deal = "qty_deal";
        public static string discount_rate = "discount_rate";
        public static string mrp = "mrp";
        /// <summary>
        /// purchase_cost, purchase_rate and purchase_cost_total are three distinct keys in the sale
        /// set. Passing one where another is meant selects a different column.
        /// </summary>
        public static string purchase_cost = "purchase_cost";
        public static string discount_special_rate = "discount_special_rate";
        public static string discount_special_amt = "discount_special_amt";
        public static string discount_total = "discount_total";
        public static string profit_margin_amt = "profit_margin_amt";
        public static string scheme_rate = "scheme_rate";
        /// <summary>
        /// Expiry and the two dl_no keys also appear in the purchase and note classes with the same
        /// strings, so any of these classes gives the same key for them.
        /// </summary>
        public static string expiry = "expiry";
        public static string dl_no1 = "dl_no1";
        public static string dl_no2 = "dl_no2";
        /// <summary>
        /// stock_current here differs from stock_current_qty in the product class, so stock columns
        /// cannot share one key across those two reports.
        /// </summary>
        public static string stock_current = "stock_current";
        public static string stock_value = "stock_value";
        public static string customer_balance = "customer_balance";
        public static string purchase_rate = "purchase_rate";
        /// <summary>
        /// The due date and overdue day keys sit with received_amt and balance_amt. This class only
        /// names these columns and does not compute them.
        /// </summary>
        public static string credit_days = "credit_days";
        public static string due_date = "due_date";
        public static string overdue_days = "overdue_days";
        public static string received_amt = "received_amt";
        public static string balance_amt = "balance_amt";
        public static string item_gst_type = "item_gst_type";
        public static string purchase_cost_total = "purchase_cost_total";
        public static string group_code = "group_code";
        /// <summary>
        /// customer_id and item_id are keys separate from customer_code and item_code, so a result
        /// set can carry both an id and a code for the same row.
        /// </summary>
        public static string customer_id = "customer_id";
        public static string item_id = "item_id";
        public static string case_qty = "case_qty";
        /// <summary>
        /// The sale set has one numbered add/less pair, with suffix 1. The purchase class adds a
        /// second pair with suffix 2, which has no key in this class.
        /// </summary>
        public static string add_amt_type1 = "add_amt_type1";
        public static string add_amt1 = "add_amt1";
        public static string less_amt_type1 = "less_amt_type1";
        public static string less_amt1 = "less_amt1";
    }

    /// <summary>
    /// Column names of the purchase report result set.
    /// </summary>
    internal static class PurchaseReportColumnNames
    {
        /// <summary>
        /// The keys shared with the sale class, such as tax_code, bill_no and gst_rate, have the
        /// same strings here. Purchase code that reuses a SaleReportColumnNames field gets the same
        /// key only for names both classes declare.
        /// </summary>
        public static string tax_code = "tax_code";
        public static string bill_type = "bill_type";
        public static string bill_no = "bill_no";
        public static string bill_date = "bill_date";
        /// <summary>
        /// Receive number and receive date are keys separate from bill_no and bill_date, so a
        /// purchase row can carry both a bill pair and a receive pair.
        /// </summary>
        public static string receive_no = "receive_no";
        public static string receive_date = "receive_date";
        /// <summary>
        /// The purchase rate is keyed purchase_rate, as in the sale class, where the same string
        /// names a column of the sale set.
        /// </summary>
        public static string purchase_rate = "purchase_rate";
        public static string qty = "qty";
        public static string qty_free = "qty_free";
        public static string qty_total = "qty_total";
        public static string gross_amt = "gross_amt";
        public static string discount_amt = "discount_amt";
        public static string scheme_amt = "scheme_amt";
        public static string taxable_amt = "taxable_amt";
        public static string gst_rate = "gst_rate";
        public static string igst_amt = "igst_amt";
        public static string sgst_amt = "sgst_amt";
        public static string cgst_amt = "cgst_amt";
        public static string gst_amt = "gst_amt";
        /// <summary>
        /// Unlike the sale class's net_sale_amt, the net amount key here is net_amt, matching both
        /// note classes and the party sale and purchase class.
        /// </summary>
        public static string net_amt = "net_amt";
        public static string item_code = "item_code";
        public static string hsn_code = "hsn_code";
        public static string item_name = "item_name";
        public static string item_unit = "item_unit";
        public static string batch_no = "batch_no";
        public static string company_code = "company_code";
        public static string company_name = "company_name";
        /// <summary>
        /// The supplier block mirrors the sale class's customer block key for key with the prefix
        /// swapped, and it has no customer_id-style key.
        /// </summary>
        public static string supplier_code = "supplier_code";
        public static string supplier_name = "supplier_name";
        public static string supplier_gstin = "supplier_gstin";
        public static string supplier_pan = "supplier_pan";
        public static string supplier_address1 = "supplier_address1";
        public static string supplier_address2 = "supplier_address2";
        public static string supplier_city = "supplier_city";
        public static string supplier_state_code = "supplier_state_code";
        public static string supplier_state = "supplier_state";
        public static string supplier_phone = "supplier_phone";
        public static string supplier_area = "supplier_area";
        public static string bill_month = "bill_month";
        /// <summary>
        /// receive_month stands beside bill_month, one month key for each of the two date pairs
        /// above.
        /// </summary>
        public static string receive_month = "receive_month";
        public static string bill_amt = "bill_amt";
        public static string cess_amt = "cess_amt";
        public static string cess_rate = "cess_rate";
        public static string qty_deal = "qty_deal";
        public static string discount_rate = "discount_rate";
        public static string scheme_rate = "scheme_rate";
        public static string discount_total = "discount_total";
        public static string purchase_cost = "purchase_cost";
        public static string mrp = "mrp";
        public static string expiry = "expiry";
        public static string dl_no1 = "dl_no1";
        public static string dl_no2 = "dl_no2";
        public static string stock_current = "stock_current";
        public static string stock_value = "stock_value";
        /// <summary>
        /// supplier_balance is the only balance key in this class, while the sale class's matching
        /// key is customer_balance.
        /// </summary>
        public static string supplier_balance = "supplier_balance";
        public static string item_gst_type = "item_gst_type";
        public static string group_code = "group_code";
        public static string add_amt_type1 = "add_amt_type1";
        public static string add_amt1 = "add_amt1";
        /// <summary>
        /// The second add/less pair exists only here. A report reading it through the sale class
        /// has no matching field.
        /// </summary>
        public static string add_amt_type2 = "add_amt_type2";
        public static string add_amt2 = "add_amt2";
        public static string less_amt_type1 = "less_amt_type1";
        public static string less_amt1 = "less_amt1";
        public static string less_amt_type2 = "less_amt_type2";
        public static string less_amt2 = "less_amt2";
        /// <summary>
        /// These two keys use the word order sale_net_*, unlike net_sale_amt in the sale class, so
        /// they are distinct strings and select distinct columns.
        /// </summary>
        public static string sale_net_rate = "sale_net_rate";
        public static string sale_net_amt = "sale_net_amt";
    }

    /// <summary>
    /// Column names of the customer credit note report result set.
    /// </summary>
    internal static class CreditNoteCustReportColumnNames
    {
        /// <summary>
        /// The credit note set keys rows by credit_note_no and credit_note_date, and keeps the
        /// original bill under ref_bill_no and ref_bill_date rather than bill_no and bill_date.
        /// </summary>
        public static string tax_code = "tax_code";
        public static string credit_note_no = "credit_note_no";
        public static string credit_note_date = "credit_note_date";
        public static string ref_bill_no = "ref_bill_no";
        public static string ref_bill_date = "ref_bill_date";
        /// <summary>
        /// This class keys the unit price as rate. Sale-side code using sale_rate will not find it
        /// here.
        /// </summary>
        public static string rate = "rate";
        public static string qty = "qty";
        public static string qty_free = "qty_free";
        public static string qty_total = "qty_total";
        public static string gross_amt = "gross_amt";
        public static string discount_amt = "discount_amt";
        public static string taxable_amt = "taxable_amt";
        public static string gst_rate = "gst_rate";
        public static string igst_amt = "igst_amt";
        public static string sgst_amt = "sgst_amt";
        public static string cgst_amt = "cgst_amt";
        public static string gst_amt = "gst_amt";
        public static string net_amt = "net_amt";
        public static string item_code = "item_code";
        public static string hsn_code = "hsn_code";
        public static string item_name = "item_name";
        public static string item_unit = "item_unit";
        public static string batch_no = "batch_no";
        public static string company_code = "company_code";
        public static string company_name = "company_name";
        public static string sales_manager_code = "sales_manager_code";
        public static string sales_manager_name = "sales_manager_name";
        public static string representative_code = "representative_code";
        public static string representative_name = "representative_name";
        public static string customer_code = "customer_code";
        public static string customer_name = "customer_name";
        public static string customer_gstin = "customer_gstin";
        public static string customer_pan = "customer_pan";
        public static string customer_address1 = "customer_address1";
        public static string customer_address2 = "customer_address2";
        public static string customer_city = "customer_city";
        public static string customer_state_code = "customer_state_code";
        public static string customer_state = "customer_state";
        public static string customer_phone = "customer_phone";
        public static string customer_area = "customer_area";
        /// <summary>
        /// The month and amount keys carry the credit_note_ prefix, so bill_month and bill_amt from
        /// the sale class select nothing in this set.
        /// </summary>
        public static string credit_note_month = "credit_note_month";
        public static string credit_note_amt = "credit_note_amt";
        public static string qty_deal = "qty_deal";
        public static string discount_rate = "discount_rate";
        public static string mrp = "mrp";
        public static string purchase_cost = "purchase_cost";
        public static string dl_no1 = "dl_no1";
        public static string dl_no2 = "dl_no2";
        /// <summary>
        /// stock_update and remark appear only in the two note classes. No other class here gives a
        /// key for them.
        /// </summary>
        public static string stock_update = "stock_update";
        public static string remark = "remark";
        public static string expiry = "expiry";
        public static string cess_rate = "cess_rate";
        public static string cess_amt = "cess_amt";
        /// <summary>
        /// item_gst_type and group_code end the class and have the same strings as in the sale and
        /// purchase classes, so a column shared by those reports can take its key from any of them.
        /// </summary>
        public static string item_gst_type = "item_gst_type";
        public static string group_code = "group_code";
    }

    /// <summary>
    /// Column names of the supplier debit note report result set.
    /// </summary>
    internal static class DebitNoteSuppReportColumnNames
    {
        /// <summary>
        /// The supplier debit note class follows the credit note class key for key, with
        /// debit_note_ in place of credit_note_ and supplier_ in place of customer_. It has no
        /// sales manager or representative keys.
        /// </summary>
        public static string tax_code = "tax_code";
        public static string debit_note_no = "debit_note_no";
        public static string debit_note_date = "debit_note_date";
        public static string ref_bill_no = "ref_bill_no";
        public static string ref_bill_date = "ref_bill_date";
        public static string rate = "rate";
        public static string qty = "qty";
        public static string qty_free = "qty_free";
        public static string qty_total = "qty_total";
        public static string gross_amt = "gross_amt";
        public static string discount_amt = "discount_amt";
        public static string taxable_amt = "taxable_amt";
        public static string gst_rate = "gst_rate";
        public static string igst_amt = "igst_amt";
        public static string sgst_amt = "sgst_amt";
        public static string cgst_amt = "cgst_amt";
        public static string gst_amt = "gst_amt";
        public static string net_amt = "net_amt";
        public static string item_code = "item_code";
        public static string hsn_code = "hsn_code";
        public static string item_name = "item_name";
        public static string item_unit = "item_unit";
        public static string batch_no = "batch_no";
        public static string company_code = "company_code";
        public static string company_name = "company_name";
        public static string supplier_code = "supplier_code";
        public static string supplier_name = "supplier_name";
        public static string supplier_gstin = "supplier_gstin";
        public static string supplier_pan = "supplier_pan";
        public static string supplier_address1 = "supplier_address1";
        public static string supplier_address2 = "supplier_address2";
        public static string supplier_city = "supplier_city";
        public static string supplier_state_code = "supplier_state_code";
        public static string supplier_state = "supplier_state";
        public static string supplier_phone = "supplier_phone";
        public static string supplier_area = "supplier_area";
        /// <summary>
        /// The month and amount keys carry the debit_note_ prefix, so they differ from every month
        /// and amount key in the other classes.
        /// </summary>
        public static string debit_note_month = "debit_note_month";
        public static string debit_note_amt = "debit_note_amt";
        public static string qty_deal = "qty_deal";
        public static string discount_rate = "discount_rate";
        public static string mrp = "mrp";
        /// <summary>
        /// Unlike the credit note class, this class has no purchase_cost key. Code shared between
        /// the two note reports must not look that column up here.
        /// </summary>
        public static string expiry = "expiry";
        public static string dl_no1 = "dl_no1";
        public static string dl_no2 = "dl_no2";
        public static string stock_update = "stock_update";
        public static string remark = "remark";
        public static string cess_rate = "cess_rate";
        public static string cess_amt = "cess_amt";
        public static string item_gst_type = "item_gst_type";
        public static string group_code = "group_code";
    }

    /// <summary>
    /// Column names of the product report result set.
    /// </summary>
    internal static class ProductReportColumnNames
    {
        /// <summary>
        /// The product set is keyed per item, not per bill. Its unit column is keyed unit, not
        /// item_unit as in the transaction classes.
        /// </summary>
        public static string item_code = "item_code";
        public static string item_name = "item_name";
        public static string company_code = "company_code";
        public static string unit = "unit";
        public static string pack_case = "pack_case";
        public static string pack_box = "pack_box";
        public static string pack_unit = "pack_unit";
        public static string mrp = "mrp";
        public static string gst_rate = "gst_rate";
        public static string cess_rate = "cess_rate";
        public static string last_sale_rate = "last_sale_rate";
        public static string last_net_sale_rate = "last_net_sale_rate";
        /// <summary>
        /// The letter suffixes keep their case as written: last_sale_rate_A, _B, _C and discount_A,
        /// discount_B are uppercase, while discount_c is lowercase. Where keys are compared
        /// case-sensitively, only these exact spellings match.
        /// </summary>
        public static string last_sale_rate_A = "last_sale_rate_A";
        public static string last_sale_rate_B = "last_sale_rate_B";
        public static string last_sale_rate_C = "last_sale_rate_C";
        public static string last_purchase_rate = "last_purchase_rate";
        public static string last_purchase_cost = "last_purchase_cost";
        public static string last_sale_bill_no = "last_sale_bill_no";
        public static string last_purchase_bill_no = "last_purchase_bill_no";
        public static string last_sale_bill_date = "last_sale_bill_date";
        public static string last_purchase_bill_date = "last_purchase_bill_date";
        /// <summary>
        /// order_qty and order_date exist only in this class. No transaction class declares a key
        /// for them.
        /// </summary>
        public static string order_qty = "order_qty";
        public static string order_date = "order_date";
        public static string hsn_code = "hsn_code";
        public static string barcode = "barcode";
        public static string gst_type = "gst_type";
        public static string nil_type = "nil_type";
        public static string company_name = "company_name";
        public static string company_mail1 = "company_mail1";
        public static string company_mail2 = "company_mail2";
        public static string discount_A = "discount_A";
        public static string discount_B = "discount_B";
        public static string discount_c = "discount_c";
        public static string group_code = "group_code";
        public static string group_schedule = "group_schedule";
        /// <summary>
        /// The stock keys here end in _qty or _value, such as stock_current_qty, unlike
        /// stock_current and stock_value in the sale and purchase classes.
        /// </summary>
        public static string stock_opening_qty = "stock_opening_qty";
        public static string stock_current_qty = "stock_current_qty";
        public static string stock_current_value = "stock_current_value";
        public static string qty_in = "qty_in";
        public static string qty_out = "qty_out";
        /// <summary>
        /// firm_code, creation_date and content appear in no other class, so they can be read only
        /// from the product set.
        /// </summary>
        public static string firm_code = "firm_code";
        public static string creation_date = "creation_date";
        public static string content = "content";
    }

    /// <summary>
    /// Column names of the receipt report result set.
    /// </summary>
    internal static class ReceiptReportColumnNames
    {
        /// <summary>
        /// The receipt set shares bill_type, bill_no and bill_date with the sale class, and adds
        /// receipt_date and receipt_type for the receipt itself.
        /// </summary>
        public static string bill_type = "bill_type";
        public static string receipt_date = "receipt_date";
        public static string customer_code = "customer_code";
        public static string bill_date = "bill_date";
        public static string bill_no = "bill_no";
        /// <summary>
        /// receipt_type, particular and bank_name are plain column keys. This class holds no list
        /// of allowed values for them.
        /// </summary>
        public static string receipt_type = "receipt_type";
        public static string particular = "particular";
        public static string bank_name = "bank_name";
        public static string representative_code = "representative_code";
        public static string representative_name = "representative_name";
        public static string customer_name = "customer_name";
        public static string customer_gstin = "customer_gstin";
        public static string customer_pan = "customer_pan";
        public static string dl_no1 = "dl_no1";
        public static string dl_no2 = "dl_no2";
        public static string customer_address1 = "customer_address1";
        public static string customer_address2 = "customer_address2";
        public static string customer_city = "customer_city";
        public static string customer_state_code = "customer_state_code";
        public static string customer_phone = "customer_phone";
        public static string customer_area = "customer_area";
        /// <summary>
        /// customer_mobile appears only in this class. The sale and credit note classes offer
        /// customer_phone alone.
        /// </summary>
        public static string customer_mobile = "customer_mobile";
        public static string customer_balance = "customer_balance";
        /// <summary>
        /// The amount keys come in credit/debit pairs suffixed _opening, _crn and _adjust, then an
        /// unsuffixed pair. Each pair is two independent keys, and nothing here adds them up.
        /// </summary>
        public static string amount_credit_opening = "amount_credit_opening";
        public static string amount_debit_opening = "amount_debit_opening";
        public static string amount_credit_crn = "amount_credit_crn";
        public static string amount_debit_crn = "amount_debit_crn";
        public static string amount_credit_adjust = "amount_credit_adjust";
        public static string amount_debit_adjust = "amount_debit_adjust";
        public static string amount_credit = "amount_credit";
        public static string amount_debit = "amount_debit";
        /// <summary>
        /// receipt_amount is a separate key from the credit and debit pairs above, so a row can
        /// carry it next to them.
        /// </summary>
        public static string receipt_amount = "receipt_amount";
    }

    /// <summary>
    /// Column names of the payment report result set.
    /// </summary>
    internal static class PaymentReportColumnNames
    {
        /// <summary>
        /// The payment set mirrors the receipt set on the supplier side. It keys receive_date and
        /// receive_no in place of bill_date, keeping bill_no.
        /// </summary>
        public static string bill_type = "bill_type";
        public static string payment_date = "payment_date";
        public static string supplier_code = "supplier_code";
        public static string receive_date = "receive_date";
        public static string receive_no = "receive_no";
        public static string bill_no = "bill_no";
        public static string payment_type = "payment_type";
        public static string particular = "particular";
        public static string bank_name = "bank_name";
        public static string supplier_name = "supplier_name";
        public static string supplier_gstin = "supplier_gstin";
        public static string supplier_pan = "supplier_pan";
        public static string dl_no1 = "dl_no1";
        public static string dl_no2 = "dl_no2";
        public static string supplier_address1 = "supplier_address1";
        public static string supplier_address2 = "supplier_address2";
        public static string supplier_city = "supplier_city";
        public static string supplier_state_code = "supplier_state_code";
        public static string supplier_phone = "supplier_phone";
        public static string supplier_area = "supplier_area";
        public static string supplier_balance = "supplier_balance";
        public static string amount_credit_opening = "amount_credit_opening";
        public static string amount_debit_opening = "amount_debit_opening";
        /// <summary>
        /// Here the middle pair is suffixed _drn, where the receipt class uses _crn, so the two
        /// classes give different keys for that pair.
        /// </summary>
        public static string amount_credit_drn = "amount_credit_drn";
        public static string amount_debit_drn = "amount_debit_drn";
        public static string amount_credit_adjust = "amount_credit_adjust";
        public static string amount_debit_adjust = "amount_debit_adjust";
        public static string amount_credit = "amount_credit";
        public static string amount_debit = "amount_debit";
        /// <summary>
        /// payment_amount is this class's counterpart to receipt_amount, and the two keys are
        /// distinct strings.
        /// </summary>
        public static string payment_amount = "payment_amount";
    }

    /// <summary>
    /// Column names of the party sale and purchase report result set.
    /// </summary>
    internal static class PartySalePurchReportColumnNames
    {
        /// <summary>
        /// txn_type and party_nm1 head both party classes with the same strings. The party_ keys
        /// below stand in for the customer_ and supplier_ keys of the other classes.
        /// </summary>
        public static string txn_type = "txn_type";
        public static string party_nm1 = "party_nm1";
        public static string tax_code = "tax_code";
        public static string bill_type = "bill_type";
        public static string receive_no = "receive_no";
        public static string bill_no = "bill_no";
        public static string receive_date = "receive_date";
        public static string bill_date = "bill_date";
        /// <summary>
        /// This class keys the price as rate, as the note classes do, and holds both the bill and
        /// receive number and date keys.
        /// </summary>
        public static string rate = "rate";
        public static string qty = "qty";
        public static string qty_free = "qty_free";
        public static string qty_deal = "qty_deal";
        public static string qty_total = "qty_total";
        public static string gross_amt = "gross_amt";
        public static string discount_rate = "discount_rate";
        public static string discount_amt = "discount_amt";
        public static string scheme_rate = "scheme_rate";
        public static string scheme_amt = "scheme_amt";
        /// <summary>
        /// The special discount keys here match those of the sale class, while the purchase class
        /// declares neither.
        /// </summary>
        public static string discount_special_rate = "discount_special_rate";
        public static string discount_special_amt = "discount_special_amt";
        public static string discount_total = "discount_total";
        public static string taxable_amt = "taxable_amt";
        public static string gst_rate = "gst_rate";
        public static string igst_amt = "igst_amt";
        public static string sgst_amt = "sgst_amt";
        public static string cgst_amt = "cgst_amt";
        public static string gst_amt = "gst_amt";
        public static string cess_rate = "cess_rate";
        public static string cess_amt = "cess_amt";
        public static string net_amt = "net_amt";
        public static string bill_amt = "bill_amt";
        public static string item_code = "item_code";
        public static string hsn_code = "hsn_code";
        public static string item_name = "item_name";
        public static string item_unit = "item_unit";
        public static string batch_no = "batch_no";
        public static string mrp = "mrp";
        public static string expiry = "expiry";
        public static string item_gst_type = "item_gst_type";
        public static string company_code = "company_code";
        public static string company_name = "company_name";
        /// <summary>
        /// The party block has no pan or area key, though the customer and supplier blocks
        /// elsewhere declare them.
        /// </summary>
        public static string party_code = "party_code";
        public static string party_name = "party_name";
        public static string party_gstin = "party_gstin";
        public static string party_address1 = "party_address1";
        public static string party_address2 = "party_address2";
        public static string party_city = "party_city";
        public static string party_state_code = "party_state_code";
        public static string party_state = "party_state";
        public static string party_phone = "party_phone";
    }

    /// <summary>
    /// Column names of the party statement report result set.
    /// </summary>
    internal static class PartyStatementReportColumnNames
    {
        /// <summary>
        /// The statement set keys each entry by doc_type, doc_no and doc_date rather than bill or
        /// note keys, with separate dr_amt and cr_amt columns.
        /// </summary>
        public static string txn_type = "txn_type";
        public static string party_nm1 = "party_nm1";
        public static string doc_type = "doc_type";
        public static string doc_no = "doc_no";
        public static string doc_date = "doc_date";
        public static string dr_amt = "dr_amt";
        public static string cr_amt = "cr_amt";
        public static string net_amt = "net_amt";
        /// <summary>
        /// closing_balance is only a key, and this class holds no rule tying it to dr_amt, cr_amt
        /// or net_amt.
        /// </summary>
        public static string closing_balance = "closing_balance";
        /// <summary>
        /// The party block ends with party_phone and has no party_state key, unlike the party sale
        /// and purchase class above.
        /// </summary>
        public static string party_code = "party_code";
        public static string party_name = "party_name";
        public static string party_gstin = "party_gstin";
        public static string party_address1 = "party_address1";
        public static string party_address2 = "party_address2";
        public static string party_city = "party_city";
        public static string party_state_code = "party_state_code";
        public static string party_phone = "party_phone";
    }
}
