// STAND-IN for Microsoft.Reporting.WinForms (the RDLC report viewer), which is not served for
// Mono. It holds only the members JalsaVan calls. LocalReport reads the .rdlc that ReportPath
// names: its data sets with their fields, and its report parameters. A data source or a
// parameter that the report does not declare is refused, as is a refresh that leaves a declared
// data set without its data. RefreshReport shows the parameters, then one grid per data set
// with the declared fields of the rows handed to it; it does not lay out the report's own
// design.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly FlowLayoutPanel _page = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.White };

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            Controls.Add(_page);
        }

        public LocalReport LocalReport { get; private set; }
        public int ZoomPercent { get; set; } = 100;

        /// <summary>Shows the parameters and a grid of each data set's declared fields.</summary>
        public void RefreshReport()
        {
            _page.Controls.Clear();
            float fontSize = 9F * ZoomPercent / 100;
            _page.Controls.Add(new Label
            {
                Name = "parameters",
                AutoSize = true,
                Font = new Font(Font.FontFamily, fontSize, FontStyle.Bold),
                Text = string.Join(Environment.NewLine, LocalReport.Parameters.Select(p => p.Name + ": " + string.Join(", ", p.Values)))
            });
            foreach (KeyValuePair<string, string[]> dataSet in LocalReport.Definition.DataSets)
            {
                ReportDataSource source = LocalReport.DataSources.FirstOrDefault(s => s.Name == dataSet.Key);
                if (source == null)
                    throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + dataSet.Key + "'.");
                DataTable rows = ((DataTable)source.Value).DefaultView.ToTable(false, dataSet.Value);
                _page.Controls.Add(new Label { Text = dataSet.Key, AutoSize = true, Font = new Font(Font.FontFamily, fontSize, FontStyle.Bold) });
                DataGridView grid = new DataGridView
                {
                    Name = dataSet.Key,
                    DataSource = rows,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    RowHeadersVisible = false,
                    Font = new Font(Font.FontFamily, fontSize),
                    Width = Math.Max(200, Width - 30),
                    Height = 60 + 24 * rows.Rows.Count
                };
                _page.Controls.Add(grid);
            }
        }
    }

    public class LocalReport
    {
        private string _reportPath;

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection(this);
            Parameters = new List<ReportParameter>();
        }

        /// <summary>The .rdlc file; setting it reads the report's declarations.</summary>
        public string ReportPath
        {
            get { return _reportPath; }
            set
            {
                _reportPath = value;
                Definition = new ReportDefinition(XDocument.Load(value));
            }
        }

        public ReportDataSourceCollection DataSources { get; private set; }
        internal List<ReportParameter> Parameters { get; private set; }
        internal ReportDefinition Definition { get; private set; }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                if (!Definition.Parameters.Contains(parameter.Name))
                    throw new ArgumentException("An attempt was made to set a report parameter '" + parameter.Name + "' that is not defined in this report.");
                Parameters.RemoveAll(p => p.Name == parameter.Name);
                Parameters.Add(parameter);
            }
        }
    }

    /// <summary>The data sets (with their fields) and the parameters an .rdlc declares.</summary>
    internal class ReportDefinition
    {
        public ReportDefinition(XDocument rdlc)
        {
            DataSets = rdlc.Descendants().Where(e => e.Name.LocalName == "DataSet").ToDictionary(
                e => (string)e.Attribute("Name"),
                e => e.Descendants().Where(f => f.Name.LocalName == "DataField").Select(f => f.Value).ToArray());
            Parameters = new HashSet<string>(rdlc.Descendants().Where(e => e.Name.LocalName == "ReportParameter").Select(e => (string)e.Attribute("Name")));
        }

        public Dictionary<string, string[]> DataSets { get; private set; }
        public HashSet<string> Parameters { get; private set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        private readonly LocalReport _report;

        internal ReportDataSourceCollection(LocalReport report)
        {
            _report = report;
        }

        protected override void InsertItem(int index, ReportDataSource item)
        {
            if (!_report.Definition.DataSets.ContainsKey(item.Name))
                throw new ArgumentException("The report " + _report.ReportPath + " declares no data set '" + item.Name + "'.");
            base.InsertItem(index, item);
        }
    }

    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new[] { value };
        }

        public string Name { get; private set; }
        public string[] Values { get; private set; }
    }
}
