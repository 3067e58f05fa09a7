/*
 * Drives a report form the way a user would and captures what it handed to its ReportViewer. While
 * the form is shown, a 50 ms timer fills in and confirms any open SelectPeriodUI and closes any
 * other stray form, recording the stray form as a failure. Afterwards the report path, every data
 * source as a DataTable and the text of a "parameters" control are copied out, and Column flattens
 * one column for assertions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace JalsaVan.Tests
{
    /// <summary>
    /// Opens a report of ReportViewerUI for the sample firm as the home screen does, answers its
    /// period dialog (or hands it the filter dialog's input) and keeps what the form handed to
    /// the viewer. A message box fails the run.
    /// </summary>
    internal class ReportRun
    {
        /// <summary>
        /// Keyed by ReportDataSource name; a later source with the same name replaces an earlier
        /// one.
        /// </summary>
        public Dictionary<string, DataTable> DataSets = new Dictionary<string, DataTable>();
        /// <summary>
        /// Stays empty when the viewer holds no control named "parameters".
        /// </summary>
        public string Parameters = "";
        public string ReportPath;

        /// <summary>
        /// The firm is loaded first because the program keeps it in static fields that the form
        /// reads when it builds its data.
        /// </summary>
        public static ReportRun Open(string reportName, DateTime from, DateTime to, UserInputParameters userInput = null)
        {
            ALTAVEXReportingHomeUI.LoadFirm("ZGM");
            ReportRun run = new ReportRun();
            string unexpected = null;
            // Counts every sighting of a period dialog across all ticks, not per dialog.
            int answers = 0;
            using (ReportViewerUI form = userInput == null ? new ReportViewerUI(reportName) : new ReportViewerUI(reportName, userInput))
            using (Timer answer = new Timer { Interval = 50 })
            {
                // Ticks run only while messages are pumped during Show and DoEvents, so after Stop
                // nothing answers a dialog.
                answer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        SelectPeriodUI dialog = open as SelectPeriodUI;
                        // A refused period leaves the dialog open with a message, so it is
                        // refilled on every tick; on the 21st sighting, about one second in, it is
                        // closed and the run fails.
                        if (dialog != null && ++answers > 20)
                        {
                            unexpected = "the period was refused";
                            dialog.Close();
                        }
                        else if (dialog != null)
                        {
                            // Dates go in as dd/MM/yyyy, so 1 April 2022 becomes "01/04/2022".
                            dialog.Controls.Find("fromDate", true)[0].Text = from.ToString("dd/MM/yyyy");
                            dialog.Controls.Find("toDate", true)[0].Text = to.ToString("dd/MM/yyyy");
                            ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
                        }
                        else if (open != form)
                        {
                            // Any other form still open is recorded and closed, so the Assert.Null
                            // below fails with its text.
                            unexpected = ExportRun.TextOf(open);
                            open.Close();
                        }
                    }
                };
                answer.Start();
                form.Show();
                Application.DoEvents();
                answer.Stop();
                Assert.Null(unexpected);
                // The cast throws if the form has no control with this name or if that control is
                // not a ReportViewer.
                ReportViewer viewer = (ReportViewer)form.Controls["reportViewer1"];
                run.ReportPath = viewer.LocalReport.ReportPath;
                foreach (ReportDataSource source in viewer.LocalReport.DataSources)
                    run.DataSets[source.Name] = (DataTable)source.Value;
                Control[] parameters = viewer.Controls.Find("parameters", true);
                if (parameters.Length > 0)
                    run.Parameters = parameters[0].Text;
            }
            return run;
        }

        /// <summary>
        /// Each data row gives one entry, in row order, so a bill with several rows appears several
        /// times; DBNull becomes "".
        /// </summary>
        public string[] Column(string dataSet, string column)
        {
            return DataSets[dataSet].Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToArray();
        }
    }
}
