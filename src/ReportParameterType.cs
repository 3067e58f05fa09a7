namespace JalsaVan
{
    /// <summary>
    /// The master data a report parameter slot (ReportParameters) is picked from.
    /// </summary>
    public enum ReportParameterType
    {
        CUSTOMER, COMPANY, GST_RATE, HSN, ITEMS, REPRESENTATIVE, SALES_MANAGER, SALE_SERIES,
        ITEM_GROUP, CUSTOMER_AREA, PURCHASE_SERIES, SUPPLIER, SUPPLIER_AREA, PARTY
    }
}
