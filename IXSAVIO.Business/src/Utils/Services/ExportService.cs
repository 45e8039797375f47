/*
 * Turns the deal-visit rows into xlsx bytes. The columns come from the result type's properties,
 * and the single sheet is written by the injected IExcelService.
 */
using IXSAVIO.Excel.Utils;
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using System.Linq;

namespace Utils.Services
{
    public class ExportService : IExportService
    {
        private readonly IExcelService excelService;

        public ExportService(IExcelService excelService)
        {
            this.excelService = excelService;
        }

        public byte[] ExportAllVisitsByDeelIDInRange(List<KHA_GetAllVisitsByDeelIDInRange_Result> data)
        {
            // One column per property of the procedure's result, in declaration order.
            var columns = typeof(KHA_GetAllVisitsByDeelIDInRange_Result).GetProperties()
                .Select((p, i) => new ExcelColumn { ObjectPropertyName = p.Name, ColumnTitle = p.Name, ColumnIndex = i, ColumnType = ExcelColumnTypes.String })
                .ToList();
            // One ExportInfo gives one sheet named Visits, with the header at row 0 and
            // right-to-left layout. Every column is String typed and titled with its property
            // name, so a type with properties A, B and C gets columns 0, 1 and 2.
            return excelService.ExportFile(new List<ExportInfo<KHA_GetAllVisitsByDeelIDInRange_Result>>
            {
                new ExportInfo<KHA_GetAllVisitsByDeelIDInRange_Result> { ExcelVersion = ExcelVersions.xlsx, SheetName = "Visits", HeaderRowIndex = 0, Columns = columns, DataList = data, IsRightToLeft = true }
            });
        }
    }
}
