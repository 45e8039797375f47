/*
 * Row type that an import fills: each row records its sheet index, sheet name and row index.
 */
namespace IXSAVIO.Excel.Utils
{
    public interface IExcelTemplate
    {
        int SheetIndex { get; set; }
        int RowIndex { get; set; }
        string SheetName { get; set; }
    }
}
