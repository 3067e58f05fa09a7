namespace JalsaVan
{
    /// <summary>
    /// Shared writable static paths; readers see whatever value was last assigned.
    /// </summary>
    public static class ConnectionInfo
    {
        public static string MainFolderPath = "";
        public static string FirmDataFolderPath = "";
    }
}
