/*
 * One import error: the sheet index, an optional row number and the message.
 */
namespace IXSAVIO.Excel.Utils
{
    public class ValidationError
    {
        public int SheetIndex { get; set; }
        public int? RowNumber { get; set; }
        public string ErrorMessage { get; set; }
    }
}
