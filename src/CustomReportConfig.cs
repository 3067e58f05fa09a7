namespace JalsaVan
{
    /// <summary>
    /// The custom report being designed: its type, chosen before the column dialog opens, then
    /// the columns and the filters picked for it, in their order.
    /// </summary>
    public static class CustomReportConfig
    {
        public static string Type { get; set; }
        public static string[] Columns { get; set; }
        public static string[] Filters { get; set; }
    }
}
