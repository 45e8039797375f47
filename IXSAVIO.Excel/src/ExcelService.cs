/*
 * Reads Excel workbooks into lists of typed row objects and writes typed lists back out as
 * workbooks, using NPOI for both .xlsx and .xls. On import, ImportFile clears the error list and
 * calls ReadExcel. ReadExcel matches each template sheet's column titles against the header row,
 * then builds a new T for each data row it reads: it turns every cell into text with
 * GetCellAsString, converts that text and sets the mapped property through reflection, recording
 * problems with AddNewError. GetErrors then folds the recorded errors into one text, grouped by
 * sheet, and stores it in Errors. On export, SaveToExcel builds a sheet for each ExportInfo entry
 * with notes, styled headers, typed cells and column widths, and returns the serialized bytes.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using IXSAVIO.Excel.Utils;

namespace IXSAVIO.Excel.Services
{
    /// <summary>
    /// Keeps one error list per instance, so an instance should serve one import at a time:
    /// ImportFile clears the list and GetErrors reads it afterwards. Export never touches the list.
    /// </summary>
    public class ExcelService : IExcelService
    {
        /// <summary>
        /// Set by ImportFile to the grouped text from GetErrors, or to null when the import
        /// recorded no errors; it is also null before any import has run.
        /// </summary>
        public StringBuilder Errors { get; set; }
        /// <summary>
        /// True while the list holds any error from the current import; ReadExcel also uses it to
        /// pick its final status.
        /// </summary>
        public bool HasErrors => _errorList.Any();

        #region Validation
        /// <summary>
        /// AddNewError appends here; entries keep the order they were recorded in and are sorted
        /// only when GetErrors builds the text.
        /// </summary>
        private List<ValidationError> _errorList { set; get; } = new List<ValidationError>();

        /// <summary>
        /// Returns null when there are no errors. Otherwise it returns one text with a heading for
        /// each sheet, showing the sheet index plus one, followed by a line for each error. For
        /// example, errors at sheet 0 row 7 and sheet 1 row 3 give a heading with 1, the row-7 line
        /// and a blank line, then three blank lines, a heading with 2, the row-3 line and a blank
        /// line.
        /// </summary>
        public StringBuilder GetErrors()
        {
            if (!_errorList.Any()) { return null; }

            StringBuilder message = new StringBuilder();

            // The first heading takes its sheet from the first recorded error; later headings are
            // written whenever the sorted loop reaches a different sheet index.
            int sheetIndex = _errorList[0].SheetIndex;
            message.AppendLine($"خطأ في صفحة رقم {sheetIndex + 1}");
            // On the same sheet, errors without a row number sort ahead of numbered ones, because
            // the default comparer for a nullable int puts null first.
            foreach (ValidationError item in _errorList.OrderBy(s => s.SheetIndex).ThenBy(s => s.RowNumber))
            {
                if (item.SheetIndex != sheetIndex)
                {
                    message.AppendLine();
                    message.AppendLine();
                    message.AppendLine();
                    sheetIndex = item.SheetIndex;
                    message.AppendLine($"خطأ في صفحة رقم {sheetIndex + 1}");
                }
                // Row numbers arrive already one-based, since ReadExcel passes rowNumber + 1;
                // structural errors carry no row and print only the message.
                message.AppendLine(
                    item.RowNumber.HasValue
                    ? $"سطر رقم {item.RowNumber}: {item.ErrorMessage}"
                    : $"{item.ErrorMessage}"
                );

                message.AppendLine();
            }

            return message;
        }
        /// <summary>
        /// Returns nothing itself: the rows come back through dataList, and problems are read
        /// afterwards from Errors or HasErrors. The status ReadExcel returns is not passed on.
        /// Exceptions from opening the stream or from setting a property propagate to the caller.
        /// </summary>
        public void ImportFile<T>(Stream attachment, ImportInfo importInfo, out List<T> dataList, bool readHiddenRows = false) where T : IExcelTemplate, new()
        {
            // Errors is null when nothing was recorded. Each import starts with an empty error
            // list, so errors from earlier imports on the same instance are not included.
            _errorList.Clear();
            ReadExcel(importInfo, attachment, readHiddenRows, out dataList);
            // Errors is rebuilt only when ReadExcel returns normally; if ReadExcel throws, Errors
            // keeps its value from the previous import.
            Errors = GetErrors();
        }
        /// <summary>
        /// Returns null when the first entry's ExcelVersion is neither xlsx nor xls, because
        /// SaveToExcel then stops before writing and leaves data null.
        /// </summary>
        public byte[] ExportFile<T>(List<ExportInfo<T>> ExportInfo) where T : class, new()
        {
            SaveToExcel(ExportInfo, out byte[] data);

            return data;
        }

        /// <summary>
        /// The sheet index is stored zero-based and shown plus one by GetErrors; rowNumber stays
        /// null for errors that concern a whole sheet or the file.
        /// </summary>
        private void AddNewError(int sheetIndex,string errorMessage, int? rowNumber = null)
        {
            _errorList.Add(new ValidationError()
            {
                SheetIndex = sheetIndex,
                RowNumber = rowNumber,
                ErrorMessage = errorMessage,
            });
        }
        /// <summary>
        /// Gives the text form of a cell, which every import conversion then parses. Formula cells
        /// are read through their cached result type, which ReadExcel refreshes by evaluating all
        /// formulas right after opening the workbook. Blank, unknown and any unlisted type fall
        /// through to an empty string, which the import treats as an empty value.
        /// </summary>
        private string GetCellAsString(ICell cell)
        {
            var cellType = cell.CellType;
            if (cellType == NPOI.SS.UserModel.CellType.Formula)
            {
                // CachedFormulaResultType is the type of the last computed result, so a formula
                // that returns a number is handled by the Numeric branch below.
                cellType = cell.CachedFormulaResultType;
            }

            switch (cellType)
            {
                case NPOI.SS.UserModel.CellType.Unknown:
                    break;

                case NPOI.SS.UserModel.CellType.Numeric:
                    {
                        // A number shown with a date or time format is turned back into text in
                        // that shape, so the Date, MonthYear and Time parsers can read it; plain
                        // numbers skip this.
                        if (DateUtil.IsCellDateFormatted(cell))
                        {
                            DateTime dd = cell.DateCellValue.Value;
                            var dateFormat = cell.CellStyle.GetDataFormatString();
                            // For a format such as mmm-yy, which has y but no d, only m becomes M,
                            // giving MMM-yy, so January 2024 prints as Jan-24 and matches a
                            // MonthYear pattern.
                            if (dateFormat.Contains('y'))
                            {
                                // A full date is given day/month/year, as the import's Date case reads
                                // it, whatever order its format shows; a format with hours adds the
                                // 24-hour time.
                                dateFormat = dateFormat.Contains('d') ? (dateFormat.Contains('h') ? "dd/MM/yyyy HH:mm:ss" : "dd/MM/yyyy") : dateFormat.Replace('m', 'M');
                            }
                            else if (dateFormat.Contains('h'))
                            {
                                // The 24-hour time needs no AM/PM marker.
                                dateFormat = dateFormat.Replace('h', 'H').Replace("AM/PM", string.Empty);
                            }
                            // For the time format h:mm AM/PM the branch above yields H:mm with a
                            // trailing space, which the caller trims, so 9:05 PM prints as 21:05
                            // and the Time case parses it. The invariant culture keeps the
                            // separator a literal slash and the month names English.
                            return dd.ToString(dateFormat, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // Plain numbers use the current culture's default text, such as 12 for
                            // 12.0 or 0.45 for a percent cell holding 0.45; the numeric parsers in
                            // ReadExcel read it back in the same culture.
                            return cell.NumericCellValue.ToString();
                        }

                    }
                case NPOI.SS.UserModel.CellType.String:
                    // Text is returned as stored; trimming is left to the caller.
                    return cell.StringCellValue;

                case NPOI.SS.UserModel.CellType.Formula:
                    break;

                case NPOI.SS.UserModel.CellType.Blank:
                    break;

                case NPOI.SS.UserModel.CellType.Boolean:
                    // Gives True or False, which the Bool case matches after ToUpper.
                    return cell.BooleanCellValue.ToString();
                case NPOI.SS.UserModel.CellType.Error:
                    // Gives the stored error code as number text, which ReadExcel then converts
                    // like any other text.
                    return cell.ErrorCellValue.ToString();

                default:
                    break;
            }
            return "";
        }
        #endregion
        #region Import Mtehods
        /// <summary>
        /// Walks every sheet index in template.Sheets, maps template columns to header cells by
        /// exact title, then builds one T for each visible, non-blank data row. A missing sheet, a
        /// missing header row, a short header row or duplicate template titles skip ahead when
        /// ContinueValidating is set and stop the import otherwise. Missing columns only skip that
        /// sheet's rows, and an empty sheet always stops the import. Cell-level problems are
        /// recorded and never stop the row loop.
        /// </summary>
        private ExcelImportStatus ReadExcel<T>(ImportInfo template, Stream attachment, bool readHiddenRows, out List<T> dataList) where T : IExcelTemplate, new()
        {
            try
            {
                dataList = new();
                Helpers helpers = new();
                IWorkbook workbook;
                // The version comes from the template rather than from the file, so the stream
                // must be in the format the template names.
                switch (template.ExcelVersion)
                {
                    case ExcelVersions.xlsx:
                        workbook = new XSSFWorkbook(attachment);
                        // Evaluating every formula first stores fresh cached results, which
                        // GetCellAsString reads for formula cells.
                        NPOI.SS.Formula.BaseFormulaEvaluator.EvaluateAllFormulaCells(workbook);
                        break;
                    case ExcelVersions.xls:
                        workbook = new HSSFWorkbook(attachment);
                        HSSFFormulaEvaluator.EvaluateAllFormulaCells(workbook);
                        break;
                    default:
                        // An unrecognised version stops the import before any sheet is read; the
                        // error is filed under sheet index 1, which GetErrors shows as sheet 2.
                        AddNewError(1, "خطأ هيكلي: عدد الصفحات غير صحيح.");
                        return ExcelImportStatus.InvalidExcelVersion;
                }
                // Fails fast when the template lists more sheets than the workbook has. For
                // example, two template sheets against a one-sheet file stop here, while keys 0
                // and 3 against a two-sheet file pass, and sheet 3 is caught by the index check
                // below.
                if (template.Sheets.Keys.Count() > workbook.NumberOfSheets)
                {
                    AddNewError(1, "خطأ هيكلي: عدد الصفحات غير صحيح.");
                    return ExcelImportStatus.InvalidExcelVersion;
                }

                // Sheets maps a zero-based sheet index to the key of that sheet's column list in
                // Structures.
                foreach (int sheetIndex in template.Sheets.Keys)
                {
                    Dictionary<string, PropertyInfo> propertiesType = new();
                    List<ExcelColumn> requiredColumns = template.Structures[template.Sheets[sheetIndex]];
                    // A property name missing from T is stored here as null and fails only when
                    // SetValue is called on it, inside the wrapping catch below; a property name
                    // used by two columns makes Add throw.
                    requiredColumns.ForEach(c => propertiesType.Add(c.ObjectPropertyName, typeof(T).GetProperty(c.ObjectPropertyName)));
                    // Each column is found afresh by its title in this file's header row.
                    requiredColumns.ForEach(c => c.ColumnIndex = null);

                    // Needed besides the count check above, because the keys are sheet indexes
                    // rather than positions in a list.
                    if (sheetIndex >= workbook.NumberOfSheets)
                    {
                        AddNewError(sheetIndex, "خطأ هيكلي: الصفحة غير موجودة.");
                        if (template.ContinueValidating) continue;
                        return ExcelImportStatus.InvalidSheetIndex;
                    }

                    ISheet sheet = workbook.GetSheetAt(sheetIndex);
                    // HeaderRowIndex is zero-based; GetRow returns null for a row that holds no
                    // cells in the file.
                    var headerRow = sheet.GetRow(template.HeaderRowIndex);
                    if (headerRow == null)
                    {
                        // Because every ColumnIndex was cleared above, the message lists the
                        // header row index followed by every column title, each on its own line.
                        string missingColumns = $"السطر رقم {template.HeaderRowIndex}";
                        requiredColumns.Where(c => !c.ColumnIndex.HasValue).ToList().ForEach(c => missingColumns += Environment.NewLine + c.ColumnTitle.Trim());
                        AddNewError(sheetIndex, "خطأ هيكلي: \"" + missingColumns + "\" غير موجود.");
                        if (template.ContinueValidating) continue;
                        return ExcelImportStatus.HeaderRowIsEmpty;
                    }

                    // Cells counts only the cells physically present in the header row, so blank
                    // gaps are not counted; a row with fewer cells than template columns cannot
                    // hold every title.
                    if (headerRow.Cells.Count() < requiredColumns.Count())
                    {
                        AddNewError(sheetIndex, "خطأ هيكلي: عدد الاعمدة غير صحيح.");
                        if (template.ContinueValidating) continue;
                        return ExcelImportStatus.ExcelColumnsCountLessThanRequiredColumns;
                    }
                    foreach (ICell item in headerRow.Cells)
                    {
                        // Converting each header cell to a string lets numeric titles compare as
                        // text; this changes the cell only in the in-memory workbook.
                        item.SetCellType(CellType.String);

                        // Matching is exact and case-sensitive, with no trimming. The count runs
                        // over template columns, so it exceeds one only when the template itself
                        // repeats a title. A title repeated in the file's header matches once per
                        // cell, and the later cell's index replaces the earlier one.
                        var columnsFound = requiredColumns.Count(c => c.ColumnTitle == item.StringCellValue);
                        if (columnsFound == 0) continue;

                        if (columnsFound > 1)
                        {
                            AddNewError(sheetIndex, "خطأ هيكلي: اعمدة متكررة.");
                            // With ContinueValidating this moves on to the next header cell and
                            // leaves the duplicated columns unmapped, which the missing-column
                            // check below then reports.
                            if (template.ContinueValidating) continue;
                            return ExcelImportStatus.DuplicateColumns;
                        }
                        // Setting ColumnIndex changes the shared template's ExcelColumn objects;
                        // the indexes are cleared above at the start of each sheet, so a column
                        // missing from this file stays null for the check below.
                        requiredColumns.SingleOrDefault(c => c.ColumnTitle == item.StringCellValue).ColumnIndex = item.ColumnIndex;
                    }
                    // Any unmatched column stops this sheet's rows from being read, whatever
                    // ContinueValidating says, and the loop goes on to the next sheet.
                    if (requiredColumns.Count(c => c.ColumnIndex == null) > 0)
                    {
                        string missingColumns = string.Empty;
                        requiredColumns.Where(c => !c.ColumnIndex.HasValue).ToList().ForEach(c => missingColumns += Environment.NewLine + c.ColumnTitle.Trim());
                        AddNewError(sheetIndex, "خطأ هيكلي: " + missingColumns + " غير موجود");
                    }
                    else
                    {
                        // LastRowNum is the zero-based index of the last row, so a value below 1
                        // means at most one row, and a value equal to HeaderRowIndex means nothing
                        // follows the header. This returns at once for the whole import, with the
                        // error filed under sheet index 0.
                        if (sheet.LastRowNum < 1 || template.HeaderRowIndex == sheet.LastRowNum)
                        {
                            AddNewError(0, $" . الملف فارغ");
                            return ExcelImportStatus.FileIsEmpty;
                        }

                        string sheetName = sheet.SheetName;
                        // Rows run from FirstRowIndex through LastRowNum inclusive; FirstRowIndex
                        // is set separately from HeaderRowIndex, so any rows between the two are
                        // not read.
                        for (int rowNumber = template.FirstRowIndex; rowNumber <= sheet.LastRowNum; rowNumber++)
                        {
                            var currentRow = sheet.GetRow(rowNumber);
                            if (currentRow == null) continue;
                            // A row whose present cells are all Blank is skipped, as is a row
                            // object with no cells, since All is true for an empty collection. A
                            // cell holding only spaces is a String cell, not Blank, so its row is
                            // read.
                            if (currentRow.Cells.All(d => d.CellType == CellType.Blank)) continue;


                            // Each row gets its own instance, and its position fields are set
                            // before any column is converted.
                            T instance = new();
                            instance.SheetIndex = sheetIndex;
                            // One-based: the same number the row's errors carry and the one Excel
                            // shows beside the row.
                            instance.RowIndex = rowNumber + 1;
                            instance.SheetName = sheetName;
                            // A hidden row (zero height) skips conversion and is not added to
                            // dataList unless readHiddenRows is true.
                            if (!currentRow.ZeroHeight || readHiddenRows)
                            {
                                // A conversion problem on one column records an error and moves on
                                // to the next column; the instance is still added to dataList
                                // afterwards, with properties that failed to parse left at their
                                // defaults.
                                foreach (ExcelColumn templateColumn in requiredColumns)
                                {
                                    try
                                    {

                                        // A cell that does not exist in a required column is
                                        // reported and the column is skipped; in an optional
                                        // column it reaches the switch below with a null value.
                                        if (currentRow.GetCell(templateColumn.ColumnIndex.Value) == null && templateColumn.IsRequired)
                                        {
                                            AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: حقل مطلوب.", rowNumber + 1);
                                            continue;
                                        }
                                        var cell = currentRow.GetCell(templateColumn.ColumnIndex.Value);
                                        // Both ends are trimmed, so a cell of spaces counts as
                                        // empty in the required check below.
                                        string cellValue = cell != null ? GetCellAsString(cell).Trim() : null;
                                        if (string.IsNullOrEmpty(cellValue) && templateColumn.IsRequired)
                                        {
                                            AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: حقل مطلوب", rowNumber + 1);
                                            continue;
                                        }


                                        // Required empty values never reach this switch; apart
                                        // from String, every case leaves an empty optional value
                                        // unset and unreported.
                                        switch (templateColumn.ColumnType)
                                        {
                                            case ExcelColumnTypes.String:
                                                // The null-conditional lengths let a missing cell
                                                // pass both length checks, so it is stored as null,
                                                // while a blank existing cell gives an empty string,
                                                // which fails any MinLength above 0. For example,
                                                // MaxLength 5 rejects abcdef and leaves the property
                                                // unset.
                                                if (templateColumn.MaxLength != null && cellValue?.Length > templateColumn.MaxLength)
                                                {
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: طول الحقل تعدى الحد المسموح به وهو {templateColumn.MaxLength.Value} .", rowNumber + 1);
                                                }
                                                else if (templateColumn.MinLength != null && cellValue?.Length < templateColumn.MinLength)
                                                {
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: طول الحقل لم يتعدى الحد الادنى المسموح به.", rowNumber + 1);
                                                }
                                                else
                                                    propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, cellValue); break;

                                            // Parsing uses the current culture, matching the text
                                            // GetCellAsString produced. A number cell holding 12.5
                                            // gives 12.5 as text, which fails here and is reported
                                            // as not an integer.
                                            case ExcelColumnTypes.Int:
                                                if (!int.TryParse(cellValue, out int intResult))
                                                {
                                                    // An empty optional value leaves the property at its
                                                    // default without an error; the same rule holds in
                                                    // the numeric cases below.
                                                    if (string.IsNullOrEmpty(cellValue)) break;
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: ارقام صحيحة فقط.", rowNumber + 1); break;
                                                }
                                                // The parsed value is stored before the range
                                                // checks, so a value outside MaxValue or MinValue is
                                                // both stored and reported.
                                                propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, intResult);
                                                // With MaxValue 100, the text 150 stores 150 and
                                                // records the above-maximum error, then break skips
                                                // the MinValue test.
                                                if (templateColumn.MaxValue != null && int.Parse(cellValue) > templateColumn.MaxValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اكبر من القيمة المسموح بها {templateColumn.MaxValue}. ", rowNumber + 1); break; }
                                                if (templateColumn.MinValue != null && int.Parse(cellValue) < templateColumn.MinValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اصغر من القيمة المسموح بها {templateColumn.MinValue}.", rowNumber + 1); }
                                                break;

                                            case ExcelColumnTypes.Long:
                                                // Same flow as Int over the long range; text beyond
                                                // that range fails TryParse and is reported as not
                                                // an integer.
                                                if (!long.TryParse(cellValue, out long longResult))
                                                {
                                                    if (string.IsNullOrEmpty(cellValue)) break;
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: ارقام صحيحة فقط.", rowNumber + 1); break;
                                                }
                                                propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, longResult);
                                                if (templateColumn.MaxValue != null && long.Parse(cellValue) > templateColumn.MaxValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اكبر من القيمة المسموح بها {templateColumn.MaxValue}. ", rowNumber + 1); break; }
                                                if (templateColumn.MinValue != null && long.Parse(cellValue) < templateColumn.MinValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اصغر من القيمة المسموح بها {templateColumn.MinValue}.", rowNumber + 1); }
                                                break;

                                            case ExcelColumnTypes.Short:
                                                // Values outside the short range, -32768 to 32767,
                                                // fail TryParse and are reported as invalid numbers
                                                // rather than as out of range.
                                                if (!short.TryParse(cellValue, out short shortResult))
                                                {
                                                    if (string.IsNullOrEmpty(cellValue)) break;
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: رقم غير صحيح.", rowNumber + 1); break;
                                                }
                                                propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, shortResult);
                                                if (templateColumn.MaxValue != null && short.Parse(cellValue) > templateColumn.MaxValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اكبر من القيمة المسموح بها.", rowNumber + 1); break; }
                                                if (templateColumn.MinValue != null && short.Parse(cellValue) < templateColumn.MinValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اصغر من القيمة المسموح بها.", rowNumber + 1); }
                                                break;

                                            case ExcelColumnTypes.Byte:
                                                // Byte accepts only 0 to 255, so -1 or 256 fails
                                                // TryParse and is reported as an invalid number
                                                // before MinValue or MaxValue are consulted.
                                                if (!byte.TryParse(cellValue, out byte byteResult))
                                                {
                                                    if (string.IsNullOrEmpty(cellValue)) break;
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: رقم غير صحيح.", rowNumber + 1); break;
                                                }
                                                propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, byteResult);
                                                if (templateColumn.MaxValue != null && byte.Parse(cellValue) > templateColumn.MaxValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اكبر من القيمة المسموح بها.", rowNumber + 1); break; }
                                                if (templateColumn.MinValue != null && byte.Parse(cellValue) < templateColumn.MinValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اصغر من القيمة المسموح بها.", rowNumber + 1); }
                                                break;

                                            case ExcelColumnTypes.Double:
                                                // TryParse in the current culture accepts thousands
                                                // separators and exponents, so 1e3 stores 1000.
                                                if (!double.TryParse(cellValue, out double doubleResult))
                                                {
                                                    if (string.IsNullOrEmpty(cellValue)) break;
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: رقم غير صحيح.", rowNumber + 1); break;
                                                }
                                                propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, doubleResult);
                                                if (templateColumn.MaxValue != null && double.Parse(cellValue) > templateColumn.MaxValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اكبر من القيمة المسموح بها.", rowNumber + 1); break; }
                                                if (templateColumn.MinValue != null && double.Parse(cellValue) < templateColumn.MinValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اصغر من القيمة المسموح بها.", rowNumber + 1); }
                                                break;

                                            case ExcelColumnTypes.Percentage:
                                                // A trailing or leading "%" is stripped before
                                                // parsing, so "45%" and "45" both give 45, as does a
                                                // number cell formatted as a percent, which holds
                                                // the fraction 0.45. The value
                                                // must fall between 0 and 100 inclusive before the
                                                // column's own MinValue or MaxValue are checked.
                                                if (!double.TryParse(cellValue?.Replace("%", string.Empty), out double percentageResult))
                                                {
                                                    if (string.IsNullOrEmpty(cellValue)) break;
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: رقم غير صحيح.", rowNumber + 1); break;
                                                }
                                                else
                                                {
                                                    // The cell itself, not its text, decides the
                                                    // scaling: only a numeric result whose format string
                                                    // contains % is multiplied by 100, and going through
                                                    // decimal makes 0.45 become exactly 45 rather than a
                                                    // value a tiny amount off. Text such as 45% is left
                                                    // as parsed.
                                                    if ((cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType) == CellType.Numeric && cell.CellStyle.GetDataFormatString().Contains('%'))
                                                        percentageResult = (double)((decimal)percentageResult * 100);
                                                    // The 0 to 100 check runs after scaling, so a
                                                    // percent cell showing 120% (holding 1.2) is
                                                    // rejected and left unset.
                                                    if (!(percentageResult <= 100 && percentageResult >= 0))
                                                    {
                                                        AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة يجب الا تقل عن 0 ولا تزيد عن 100.", rowNumber + 1); break;
                                                    }
                                                    propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, percentageResult);
                                                }
                                                // Reached only after the value was stored, since
                                                // both failure paths above break out first.
                                                if (templateColumn.MaxValue != null && percentageResult > templateColumn.MaxValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اكبر من القيمة المسموح بها.", rowNumber + 1); break; }
                                                if (templateColumn.MinValue != null && percentageResult < templateColumn.MinValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اصغر من القيمة المسموح بها.", rowNumber + 1); }
                                                break;

                                            case ExcelColumnTypes.Decimal:
                                                // The value is stored as a decimal, but the bounds
                                                // are compared through double.Parse of the same
                                                // text.
                                                if (!decimal.TryParse(cellValue, out decimal decimalResult))
                                                {
                                                    if (string.IsNullOrEmpty(cellValue)) break;
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: رقم غير صحيح.", rowNumber + 1); break;
                                                }
                                                propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, decimalResult);
                                                if (templateColumn.MaxValue != null && double.Parse(cellValue) > templateColumn.MaxValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اكبر من القيمة المسموح بها.", rowNumber + 1); break; }
                                                if (templateColumn.MinValue != null && double.Parse(cellValue) < templateColumn.MinValue)
                                                { AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: القيمة اصغر من القيمة المسموح بها.", rowNumber + 1); }
                                                break;

                                            case ExcelColumnTypes.Date:
                                                // Dates are matched only as day/month/year in the
                                                // invariant culture, with "/" or "-" separators and
                                                // two- or four-digit years; a date cell arrives as
                                                // dd/MM/yyyy, with HH:mm:ss when its format shows the
                                                // time. Text in another form, such as year-first, fails
                                                // parsing and is reported as an invalid date.
                                                if (DateTime.TryParseExact(cellValue, "d/M/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateResult) ||
                                                    DateTime.TryParseExact(cellValue, "d/M/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult) ||
                                                    DateTime.TryParseExact(cellValue, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult) ||
                                                    DateTime.TryParseExact(cellValue, "d-M-yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult) ||
                                                    DateTime.TryParseExact(cellValue, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult) ||
                                                    DateTime.TryParseExact(cellValue, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult) ||
                                                    DateTime.TryParseExact(cellValue, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult))
                                                    propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, dateResult);
                                                else
                                                {
                                                    if (!string.IsNullOrEmpty(cellValue)) AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: التاريخ غير صحيح", rowNumber + 1);
                                                }
                                                break;

                                            case ExcelColumnTypes.MonthYear:
                                                // MMM reads English month abbreviations in the
                                                // invariant culture, and the day defaults to 1. A
                                                // cell formatted mmm-yy arrives as Jan-24 and
                                                // matches MMM-yy, giving the first of January 2024.
                                                if (DateTime.TryParseExact(cellValue, "MMM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime monthYearResult) ||
                                                    DateTime.TryParseExact(cellValue, "MMM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out monthYearResult) ||
                                                    DateTime.TryParseExact(cellValue, "MMM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out monthYearResult) ||
                                                    DateTime.TryParseExact(cellValue, "MMM-yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out monthYearResult) ||
                                                    DateTime.TryParseExact(cellValue, "MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out monthYearResult) ||
                                                    DateTime.TryParseExact(cellValue, "MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out monthYearResult))
                                                    propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, monthYearResult);
                                                else
                                                {
                                                    // A non-empty value in any other shape, such as a
                                                    // full day/month/year date, is reported.
                                                    if (!string.IsNullOrEmpty(cellValue)) AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} صيغة التاريخ غير صحيحة يقبل شهر و سنة فقط MM-YYYY", rowNumber + 1);
                                                }
                                                break;

                                            case ExcelColumnTypes.Time:
                                                // The formats accept "9:5", "09:05" and "09:05:30";
                                                // other text such as "abc" is reported below.
                                                if (TimeSpan.TryParseExact(cellValue, new[] { @"h\:m", @"h\:m\:s" }, CultureInfo.InvariantCulture, TimeSpanStyles.None, out TimeSpan timeResult))
                                                {
                                                    propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, timeResult);
                                                }
                                                else
                                                {
                                                    if (!string.IsNullOrEmpty(cellValue))
                                                        AddNewError(sheetIndex, templateColumn.ColumnTitle + $" خطأ في التحقق: الوقت غير صحيح {cellValue}.", rowNumber + 1);
                                                }
                                                break;

                                            case ExcelColumnTypes.Bool:
                                                // Yes and no values are compared after ToUpper only
                                                // for the Latin words (YES/NO and the TRUE/FALSE of
                                                // a boolean cell); the Arabic words and the digit
                                                // forms must match exactly.
                                                if (!string.IsNullOrEmpty(cellValue))
                                                {
                                                    if (cellValue.ToUpper() == "YES" || cellValue.ToUpper() == "TRUE" || cellValue == "نعم" || cellValue == "1" || cellValue == "۱")
                                                    {
                                                        propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, true);
                                                        break;
                                                    }
                                                }
                                                if (!string.IsNullOrEmpty(cellValue))
                                                {
                                                    // Checked only after the yes values fail; anything
                                                    // that matches neither list is reported below.
                                                    if (cellValue.ToUpper() == "NO" || cellValue.ToUpper() == "FALSE" || cellValue == "لا" || cellValue == "0" || cellValue == "۰")
                                                    {
                                                        propertiesType[templateColumn.ObjectPropertyName].SetValue(instance, false);
                                                        break;
                                                    }
                                                }
                                                if (!string.IsNullOrEmpty(cellValue))
                                                {
                                                    AddNewError(sheetIndex, $"{templateColumn.ColumnTitle} خطأ في التحقق: قيمة غير صحيحة.", rowNumber + 1);
                                                }
                                                break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                        // Any exception from a conversion or from SetValue, such
                                        // as a template property missing from T or a property
                                        // whose type differs from the parsed value, is rethrown
                                        // with the property, column type, title and one-based
                                        // line, ending the import with the original as the inner
                                        // exception.
                                        throw new Exception($"Error while setting property {templateColumn.ObjectPropertyName} with type {templateColumn.ColumnType.ToString()} from excel column {templateColumn.ColumnTitle} from line number {rowNumber + 1}", ex);
                                    }
                                }
                                dataList.Add(instance);
                            }

                        }
                    }
                }
                // Reflects errors from the whole import, including sheets handled earlier.
                return HasErrors ? ExcelImportStatus.SomeErrorsInTheFile : ExcelImportStatus.Success;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; the finally below still runs.
                throw;
            }
            finally
            {
                // Only this method's parameter is cleared; the caller's reference to the stream is
                // unchanged.
                attachment = null;
            }
        }
        #endregion

        #region Export Methods


        /// <summary>
        /// Builds a comment box for a header cell. The anchor uses the same fixed rows, columns and
        /// offsets for every comment, and the caller attaches the result to its cell through
        /// CellComment.
        /// </summary>
        private IComment CreateCellComment(ExcelVersions version, ISheet sheet, string comment)
        {
            IDrawing patriarch = sheet.CreateDrawingPatriarch();
            IComment newcomment;
            if (version == ExcelVersions.xlsx)
            {
                newcomment = patriarch.CreateCellComment(new XSSFClientAnchor() { Dx1 = 5, Dx2 = 5, Dy1 = 7, Dy2 = 8, Row1 = 9, Row2 = 10, Col1 = 3, Col2 = 4 });
                newcomment.String = new XSSFRichTextString(comment);
            }
            else
            {
                newcomment = patriarch.CreateCellComment(new HSSFClientAnchor() { Dx1 = 5, Dx2 = 5, Dy1 = 7, Dy2 = 8, Row1 = 9, Row2 = 10, Col1 = 3, Col2 = 4 });
                newcomment.String = new HSSFRichTextString(comment);
            }

            return newcomment;
        }

        /// <summary>
        /// Builds one workbook whose format is taken from the first entry alone. For each entry it
        /// adds or reuses the sheet named in it, then writes notes, header cells with comments, a
        /// row for each data item and column widths. infoList needs at least one entry, since
        /// FirstOrDefault on an empty list gives null and reading its ExcelVersion throws.
        /// </summary>
        private ExcelExportStatus SaveToExcel<T>(List<ExportInfo<T>> infoList, out byte[] data) where T : class, new()
        {
            IWorkbook workbook;
            data = null;
            switch (infoList.FirstOrDefault().ExcelVersion)
            {
                case ExcelVersions.xlsx:
                    workbook = new XSSFWorkbook();
                    break;
                case ExcelVersions.xls:
                    workbook = new HSSFWorkbook();
                    break;
                default:
                    return ExcelExportStatus.InvalidExcelVersion;
            }
            foreach (var info in infoList)
            {
                // Entries that share a SheetName write into the same sheet.
                var sheet = workbook.GetSheet(info.SheetName) ?? workbook.CreateSheet(info.SheetName);
                var headerRow = sheet.GetRow(info.HeaderRowIndex) ?? sheet.CreateRow(info.HeaderRowIndex);

                Dictionary<string, PropertyInfo> dicTypeProperties = new();
                // This is the header style; with DefaultStyle set it stays a plain new style.
                ICellStyle cellStyle = workbook.CreateCellStyle();
                // One wrap style per data format, shared by the cells of WrapText columns.
                Dictionary<short, ICellStyle> wrapStyles = new();
                // In an Excel format mm is the month, so exported dates show day/month/year, the
                // pattern the import's Date case reads back after GetCellAsString maps this format
                // to dd/MM/yyyy.
                ICellStyle dateStyle = workbook.CreateCellStyle();
                dateStyle.DataFormat = workbook.CreateDataFormat().GetFormat("dd/mm/yyyy");
                if (!info.DefaultStyle)
                {
                    cellStyle.FillForegroundColor = IndexedColors.DarkTeal.Index;
                    cellStyle.FillPattern = FillPattern.SolidForeground;
                    IFont font = workbook.CreateFont();
                    font.FontHeightInPoints = 11;
                    font.FontName = "Calibri";
                    font.Color = IndexedColors.White.Index;
                    font.IsBold = true;
                    cellStyle.SetFont(font);
                }

                // Each note takes one row, counting down from row 0. With two notes in rows 0 and
                // 1, a HeaderRowIndex of 2 puts the header directly below them.
                var noteIndex = 0;
                info.PreheaderNotes.ForEach(note =>
                {
                    var currentCell = sheet.CreateRow(noteIndex).CreateCell(0);
                    currentCell.SetCellValue(note);
                    IFont font = workbook.CreateFont();
                    ICellStyle noteStyle = workbook.CreateCellStyle();
                    font.FontHeightInPoints = 14;
                    font.FontName = "Calibri";
                    noteStyle.SetFont(font);
                    currentCell.CellStyle = noteStyle;

                    // The merge spans columns 0 to Columns.Count - 1, a count of the columns in
                    // the list rather than of their ColumnIndex values.
                    CellRangeAddress cellRangeAddress = new CellRangeAddress(noteIndex, noteIndex, 0, info.Columns.Count - 1);
                    sheet.AddMergedRegion(cellRangeAddress);
                    noteIndex++;
                });

                info.Columns.ForEach(c =>
                {
                    // ColumnIndex must be set on every export column, because casting a null value
                    // to int throws.
                    var headerCell = headerRow.CreateCell((int)c.ColumnIndex);
                    headerCell.SetCellValue(c.ColumnTitle);
                    headerCell.CellStyle = cellStyle;
                    // Set on each pass with the same value; an entry with no columns leaves the
                    // sheet's direction unchanged.
                    sheet.IsRightToLeft = info.IsRightToLeft;

                    // Properties are looked up once per name per entry; an unknown name throws
                    // before any data row is written.
                    if (!dicTypeProperties.ContainsKey(c.ObjectPropertyName))
                    {
                        var property = typeof(T).GetProperty(c.ObjectPropertyName);
                        if (property == null) throw new NullReferenceException($"Unable to find property {c.ObjectPropertyName} in type {typeof(T).Name}");
                        dicTypeProperties.Add(key: c.ObjectPropertyName, value: property);
                    }

                    // Notes replace the default required-field comment, so a required column with
                    // Notes shows only its Notes.
                    if (c.IsRequired && string.IsNullOrEmpty(c.Notes))
                    {
                        headerCell.CellComment = CreateCellComment(info.ExcelVersion, sheet, "هذا الحقل إجباري");
                    }
                    if (!string.IsNullOrEmpty(c.Notes))
                    {
                        headerCell.CellComment = CreateCellComment(info.ExcelVersion, sheet, c.Notes);
                    }

                });


                // Data rows start right below the header, one row for each item, in list order.
                var firstRowIndex = info.HeaderRowIndex + 1;
                foreach (var dataItem in info.DataList)
                {
                    var currentRow = sheet.GetRow(firstRowIndex) ?? sheet.CreateRow(firstRowIndex);
                    foreach (var column in info.Columns)
                    {
                        var obj = dicTypeProperties[column.ObjectPropertyName].GetValue(dataItem);
                        // A null property value leaves no cell at all, which the import treats as
                        // missing and reports only for required columns.
                        if (obj != null)
                        {
                            var cell = currentRow.CreateCell((int)column.ColumnIndex);
                            switch (column.ColumnType)
                            {
                                // Int and Double values become numeric cells by parsing their
                                // ToString text in the current culture; for example 7 is stored as
                                // 7.0 and reads back on import as 7.
                                case ExcelColumnTypes.Int:
                                case ExcelColumnTypes.Double:
                                    cell.SetCellType(CellType.Numeric);
                                    cell.SetCellValue(double.Parse(obj.ToString()));
                                    break;
                                case ExcelColumnTypes.Date:
                                    cell.SetCellType(CellType.String);
                                    // The value is parsed from its ToString text in the current
                                    // culture and stored as a date number, shown day/month/year as
                                    // the import's Date case reads it.
                                    cell.SetCellValue(DateTime.Parse(obj.ToString()));
                                    cell.CellStyle = dateStyle;
                                    break;
                                // Bool values become boolean cells, which GetCellAsString returns
                                // as True or False on import.
                                case ExcelColumnTypes.Bool:
                                    cell.SetCellType(CellType.Boolean);
                                    cell.SetCellValue(bool.Parse(obj.ToString()));
                                    break;
                                // Every other column type, including Long, Decimal, Percentage,
                                // Time and MonthYear, is written as text from ToString in the
                                // current culture.
                                default:
                                    cell.SetCellType(CellType.String);
                                    cell.SetCellValue(obj.ToString());
                                    break;
                            }
                            // The wrap style replaces the cell's style but keeps its data format,
                            // so a wrapped date column still shows dates. One style is made for
                            // each format and then reused, so a sheet with wrapped date and text
                            // columns gets at most two wrap styles.
                            if (column.WrapText)
                            {
                                if (!wrapStyles.TryGetValue(cell.CellStyle.DataFormat, out var wrapStyle))
                                {
                                    wrapStyle = workbook.CreateCellStyle();
                                    wrapStyle.WrapText = true;
                                    wrapStyle.DataFormat = cell.CellStyle.DataFormat;
                                    wrapStyle.Alignment = HorizontalAlignment.Center;
                                    wrapStyles.Add(wrapStyle.DataFormat, wrapStyle);
                                }
                                cell.CellStyle = wrapStyle;
                            }
                        }
                    }

                    firstRowIndex++;
                }

                // Widths are set after the rows are filled, so AutoSizeColumn measures the written
                // contents; ColumnWidth goes straight to SetColumnWidth, which counts in 1/256ths
                // of a character width.
                foreach (var column in info.Columns)
                {
                    if (column.ColumnWidth.HasValue)
                    {
                        sheet.SetColumnWidth((int)column.ColumnIndex, column.ColumnWidth.Value);
                    }
                    else
                    {
                        sheet.AutoSizeColumn((int)column.ColumnIndex);
                    }
                }

                // The workbook is serialized after every entry and replaces data each time; the
                // bytes kept come from the last pass, which holds all sheets written so far.
                MemoryStream ms = new MemoryStream();
                workbook.Write(ms, false);
                ms.Flush();
                data = ms.ToArray();
            }

            // Success is returned whenever the version was recognised; failures while writing
            // surface as exceptions instead.
            return ExcelExportStatus.Success;
        }

        #endregion
    }
}
