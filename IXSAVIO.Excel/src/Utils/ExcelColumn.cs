/*
 * Describes one sheet column: the object property it maps to, its title, an optional index and
 * width, the value type, wrapping and notes. It also holds the limits an entry has: whether it is
 * required, its length range and its numeric range.
 */
namespace IXSAVIO.Excel.Utils
{
    public class ExcelColumn
    {
        public string ObjectPropertyName { get; set; }
        public string ColumnTitle { get; set; }
        public int? ColumnIndex { get; set; }
        public bool IsRequired { get; set; }
        public ExcelColumnTypes ColumnType { get; set; }
        public int? MaxLength { get; set; }
        public int? MinLength { get; set; }
        public double? MaxValue { get; set; }
        public double? MinValue { get; set; }
        public string Notes { get; set; }
        public bool WrapText { get; set; }
        public int? ColumnWidth { get; set; }
    }
}
