/*
 * Plain property holders for report parameters: six slots for parameter types, a grouping of one
 * parameter's number and type with its data table, label and combo box, and event data that
 * carries the chosen input.
 */
using System.Data;

namespace JalsaVan
{
    public class ReportParameters
    {
        public ReportParameterType Parameter0 { get; set; }
        public ReportParameterType Parameter1 { get; set; }
        public ReportParameterType Parameter2 { get; set; }
        public ReportParameterType Parameter3 { get; set; }
        public ReportParameterType Parameter4 { get; set; }
        public ReportParameterType Parameter5 { get; set; }
    }

    internal class ParameterModule
    {
        /// <summary>
        /// Nothing here sets these properties, so each starts as zero or null until a caller
        /// assigns it.
        /// </summary>
        public int Number { get; set; }
        public ReportParameterType Type { get; set; }
        public DataTable DataTable { get; set; }
        public System.Windows.Forms.Label Label { get; set; }
        public ALTAVEXComboBox ComboBox { get; set; }
    }

    // Raised when the parameters have been chosen.
    public class UserInputParametersSelectedEventArgs : System.EventArgs
    {
        public UserInputParameters UserInputParameters { get; set; }
    }
}
