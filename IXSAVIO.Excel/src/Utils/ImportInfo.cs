/*
 * Describes a file to import: its format, which sheets to read, the column layout for each
 * structure name, the header row, the first data row and a ContinueValidating flag.
 */
using System.Collections.Generic;

namespace IXSAVIO.Excel.Utils
{
    public class ImportInfo
    {
        public ExcelVersions ExcelVersion { get; set; }
        // Sheet index -> key into Structures.
        public Dictionary<int, string> Sheets { get; set; } = new Dictionary<int, string>();
        public Dictionary<string, List<ExcelColumn>> Structures { get; set; } = new Dictionary<string, List<ExcelColumn>>();
        public bool ContinueValidating { get; set; }
        public int HeaderRowIndex { get; set; }
        public int FirstRowIndex { get; set; }
    }
}
