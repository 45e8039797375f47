/*
 * Holds the shared Excel choices: the value type of a column, the file format (xls or xlsx), and
 * the outcomes an import or an export can report. Success is the first member of each status, so
 * an unset status reads as Success.
 */
namespace IXSAVIO.Excel.Utils
{
    public enum ExcelColumnTypes
    {
        String,
        Int,
        Long,
        Short,
        Byte,
        Double,
        Percentage,
        Decimal,
        Date,
        MonthYear,
        Time,
        Bool
    }

    public enum ExcelVersions
    {
        xls,
        xlsx
    }

    public enum ExcelImportStatus
    {
        Success,
        SomeErrorsInTheFile,
        InvalidExcelVersion,
        InvalidSheetIndex,
        HeaderRowIsEmpty,
        ExcelColumnsCountLessThanRequiredColumns,
        DuplicateColumns,
        FileIsEmpty
    }

    public enum ExcelExportStatus
    {
        Success,
        InvalidExcelVersion
    }
}
