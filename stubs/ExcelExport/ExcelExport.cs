// STAND-IN for the ExcelExport library, the .xls writer that the custom report export calls; it
// is not served. Only the members the export calls are here: the cells and column widths it
// sets are kept, and Save writes them as an Excel 97-2003 workbook (.xls) with NPOI. NPOI
// writes text as Unicode, so every code page reads back the same.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelExport
{
    public enum Alignment
    {
        General,
        Centered
    }

    /// <summary>One cell: its value, font and horizontal alignment.</summary>
    public class ExcelCell
    {
        public object Value { get; set; }
        public Font Font { get; set; }
        public Alignment Alignment { get; set; }
    }

    /// <summary>One sheet of cells addressed [row, column] from 0.</summary>
    public class ExcelDocument
    {
        private readonly Dictionary<Tuple<int, int>, ExcelCell> _cells = new Dictionary<Tuple<int, int>, ExcelCell>();
        private readonly Dictionary<int, int> _columnWidths = new Dictionary<int, int>();

        public string UserName { get; set; }
        public int CodePage { get; set; }

        public ExcelCell this[int row, int column]
        {
            get { return Cell(row, column); }
        }

        public ExcelCell Cell(int row, int column)
        {
            Tuple<int, int> key = Tuple.Create(row, column);
            ExcelCell cell;
            if (!_cells.TryGetValue(key, out cell))
                _cells[key] = cell = new ExcelCell();
            return cell;
        }

        /// <summary>The width of a column in pixels.</summary>
        public void ColumnWidth(int column, int width)
        {
            _columnWidths[column] = width;
        }

        public void Save(Stream stream)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            workbook.SummaryInformation = PropertySetFactory.CreateSummaryInformation();
            workbook.SummaryInformation.Author = UserName;
            ISheet sheet = workbook.CreateSheet("Sheet1");
            foreach (KeyValuePair<int, int> width in _columnWidths)
                sheet.SetColumnWidth(width.Key, Math.Min(255 * 256, width.Value * 256 / 7));
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            foreach (KeyValuePair<Tuple<int, int>, ExcelCell> entry in _cells)
            {
                IRow row = sheet.GetRow(entry.Key.Item1) ?? sheet.CreateRow(entry.Key.Item1);
                ICell cell = row.CreateCell(entry.Key.Item2);
                object value = entry.Value.Value;
                if (value is decimal || value is double || value is float || value is int || value is long || value is short)
                    cell.SetCellValue(Convert.ToDouble(value));
                else if (value != null && value != DBNull.Value)
                    cell.SetCellValue(Convert.ToString(value));
                if (entry.Value.Font != null || entry.Value.Alignment != Alignment.General)
                    cell.CellStyle = Style(workbook, styles, entry.Value);
            }
            workbook.Write(stream);
        }

        private static ICellStyle Style(HSSFWorkbook workbook, Dictionary<string, ICellStyle> styles, ExcelCell cell)
        {
            string key = (cell.Font == null ? "" : cell.Font.Name + cell.Font.SizeInPoints + cell.Font.Bold) + cell.Alignment;
            ICellStyle style;
            if (styles.TryGetValue(key, out style))
                return style;
            style = workbook.CreateCellStyle();
            if (cell.Font != null)
            {
                IFont font = workbook.CreateFont();
                font.FontName = cell.Font.Name;
                font.FontHeightInPoints = (short)cell.Font.SizeInPoints;
                font.IsBold = cell.Font.Bold;
                style.SetFont(font);
            }
            if (cell.Alignment == Alignment.Centered)
                style.Alignment = HorizontalAlignment.Center;
            return styles[key] = style;
        }
    }
}
