/*
 * Describes one sheet to write: its format, name, header row, columns, rows and direction. The
 * lists start empty rather than null, and the constraint on T matches the one ExportFile has.
 */
using System.Collections.Generic;

namespace IXSAVIO.Excel.Utils
{
    public class ExportInfo<T> where T : class, new()
    {
        public ExcelVersions ExcelVersion { get; set; }
        public string SheetName { get; set; }
        public int HeaderRowIndex { get; set; }
        public bool DefaultStyle { get; set; }
        public List<string> PreheaderNotes { get; set; } = new List<string>();
        public List<ExcelColumn> Columns { get; set; } = new List<ExcelColumn>();
        public List<T> DataList { get; set; } = new List<T>();
        public bool IsRightToLeft { get; set; }
    }
}
