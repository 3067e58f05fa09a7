extern alias app;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace JalsaVan.Tests
{
    /// <summary>
    /// Runs an export form of the sample firm as the home screen opens it, in the program's own
    /// folder, until it closes; the message boxes it shows are answered and their texts kept.
    /// </summary>
    internal static class ExportRun
    {
        public static string Folder
        {
            get { return Path.GetDirectoryName(typeof(ReportList).Assembly.Location); }
        }

        /// <summary>Runs SQL on the sample firm's data folder (rows a test adds, and takes out again).</summary>
        public static void Execute(string sql)
        {
            ALTAVEXReportingHomeUI.LoadFirm("ZGM");
            new app::System.Data.OleDb.OleDbCommand(sql, new app::System.Data.OleDb.OleDbConnection(Properties.Settings.Default.ConnectionStringData)).ExecuteNonQuery();
        }

        /// <summary>A copy of a template of the Templates folder in a new temporary file.</summary>
        public static string CopyTemplate(string template)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            File.Copy(Path.Combine(Folder, "Templates", template), path);
            return path;
        }

        /// <summary>A message box's message, or another form's title.</summary>
        public static string TextOf(Form form)
        {
            FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return message != null ? (string)message.GetValue(form) : form.Text;
        }

        public static List<string> Run(Func<Form> createForm)
        {
            ALTAVEXReportingHomeUI.LoadFirm("ZGM");
            Environment.CurrentDirectory = Folder;
            using (Form form = createForm())
                return Pump(form, () => form.Visible);
        }

        /// <summary>
        /// Shows a form and runs the message loop while waiting holds (two minutes at most); the
        /// other forms that open meanwhile are closed and their texts kept.
        /// </summary>
        public static List<string> Pump(Form form, Func<bool> waiting)
        {
            List<string> messages = new List<string>();
            using (Timer answer = new Timer { Interval = 100 })
            {
                answer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        messages.Add(TextOf(open));
                        open.Close();
                    }
                };
                answer.Start();
                form.Show();
                DateTime end = DateTime.Now.AddMinutes(2);
                while (waiting() && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
            }
            return messages;
        }
    }
}
