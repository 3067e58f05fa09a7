// STAND-IN for Microsoft.Office.Interop.Excel, which drives an installed Excel through COM:
// neither exists here. This assembly of the same name holds only the members JalsaVan's
// exports call, and hands the work to ClosedXML: Workbooks.Open reads the .xlsx, cells are
// written into it, and Save writes it back, as does showing Excel, which has no window here.
// Excel's own behaviour that the exports rely on (a text that looks like a number or a date,
// read with the machine's regional settings, is stored as one, sheets are found by name,
// Cells[row, column] counts from the range's top left cell, from 1) is kept.
using System;
using System.Globalization;
using System.Threading;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
        xlCalculationSemiautomatic = 2
    }

    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        private bool _visible;

        /// <summary>
        /// Showing Excel hands the open workbook to the user. There is no Excel window here, so
        /// the workbook is written to its file, where the user opens it.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (value && ActiveWorkbook != null)
                    ActiveWorkbook.Save();
            }
        }
        public bool DisplayAlerts { get; set; }
        public XlCalculation Calculation { get; set; }
        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get; internal set; }

        /// <summary>Quitting drops the open workbook unsaved; its file keeps what was last saved.</summary>
        public void Quit()
        {
            ActiveWorkbook = null;
        }
    }

    public class Workbooks
    {
        private readonly Application _application;

        internal Workbooks(Application application)
        {
            _application = application;
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null,
            object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            _application.ActiveWorkbook = new Workbook(new XLWorkbook(Filename));
            return _application.ActiveWorkbook;
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook _workbook;

        internal Workbook(XLWorkbook workbook)
        {
            _workbook = workbook;
            Sheets = new Sheets(workbook);
        }

        public Sheets Sheets { get; private set; }

        public void Save()
        {
            _workbook.Save();
        }
    }

    public class Sheets
    {
        private readonly XLWorkbook _workbook;

        internal Sheets(XLWorkbook workbook)
        {
            _workbook = workbook;
        }

        /// <summary>A sheet by its name, or by its place from 1.</summary>
        public object this[object index]
        {
            get { return new Worksheet(index is string ? _workbook.Worksheet((string)index) : _workbook.Worksheet(Convert.ToInt32(index))); }
        }
    }

    public class _Worksheet
    {
        internal readonly IXLWorksheet Sheet;

        internal _Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
            Range = new RangeIndexer(this);
            Cells = new Range(sheet.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber));
        }

        /// <summary>Range["A5"] or Range["A5", "D9"].</summary>
        public RangeIndexer Range { get; private set; }
        public Range Cells { get; private set; }

        public Range get_Range(object Cell1, object Cell2)
        {
            return Range[Cell1, Cell2];
        }

        public void Delete()
        {
            Sheet.Delete();
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(IXLWorksheet sheet) : base(sheet)
        {
        }
    }

    public class RangeIndexer
    {
        private readonly _Worksheet _worksheet;

        internal RangeIndexer(_Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public Range this[object Cell1, object Cell2 = null]
        {
            get { return new Range(_worksheet.Sheet.Range(Convert.ToString(Cell1) + (Cell2 == null ? "" : ":" + Convert.ToString(Cell2)))); }
        }
    }

    public class Range
    {
        private readonly IXLRange _range;

        internal Range(IXLRange range)
        {
            _range = range;
        }

        /// <summary>The cells of this range; Cells[row, column] counts from its top left cell.</summary>
        public Range Cells
        {
            get { return this; }
        }

        /// <summary>Reading gives the cell as a range; writing sets the cell's value.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(Cell(RowIndex, ColumnIndex).AsRange()); }
            set { SetValue(Cell(RowIndex, ColumnIndex), value); }
        }

        public object Value
        {
            get { return _range.FirstCell().Value; }
            set { SetValue(_range.FirstCell(), value); }
        }

        public void Merge()
        {
            _range.Merge();
        }

        private IXLCell Cell(object row, object column)
        {
            return _range.FirstCell().CellBelow(Convert.ToInt32(row) - 1).CellRight(Convert.ToInt32(column) - 1);
        }

        private static void SetValue(IXLCell cell, object value)
        {
            if (value == null || value is DBNull)
                cell.Clear(XLClearOptions.Contents);
            else
            {
                // Excel reads a typed text with the machine's regional settings, not the
                // calling thread's culture.
                CultureInfo caller = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureInfo.InstalledUICulture;
                try
                {
                    cell.Value = value;
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = caller;
                }
            }
            // Excel shows a date it was given, or read from a text, as a date.
            if (cell.DataType == XLDataType.DateTime)
                cell.Style.DateFormat.Format = "dd-mmm-yyyy";
        }
    }
}
