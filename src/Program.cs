/*
 * Entry point that picks the first window from the command-line argument count and shows any
 * exception escaping that window in a message box.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace JalsaVan
{
    static class Program
    {

        [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
        private static extern bool SetProcessDPIAware();
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            // SetProcessDPIAware is only in user32 from major version 6, and user32 only on Windows,
            // so older systems and other platforms skip the call.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
            {
                // This runs before any window exists, so every form created afterwards is
                // DPI-aware.
                SetProcessDPIAware();
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                // One argument opens ALTAVEXReportingHomeUI with it. Four or three arguments open
                // EInvoiceUI or EInvoiceBulkUI only when the second argument is "EI"; otherwise no
                // form runs and Main returns. Any other count opens SelectFirmUI.
                if (args.Length == 1)
                {
                    Application.Run(new ALTAVEXReportingHomeUI(args[0]));

                }
                else if (args.Length == 4)
                {
                    if (args[1] == "EI")
                        Application.Run(new EInvoiceUI(args[0], args[2], args[3]));
                }
                else if (args.Length == 3)
                {
                    if (args[1] == "EI")
                        Application.Run(new EInvoiceBulkUI(args[0], args[2]));
                }
                else
                {
                    Application.Run(new SelectFirmUI());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
