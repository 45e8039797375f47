/*
 * Contract for reading sheets into typed rows and for writing typed lists as workbook bytes.
 * Errors gather in a StringBuilder, which Errors, HasErrors and GetErrors expose.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IXSAVIO.Excel.Utils
{
    public interface IExcelService
    {
        StringBuilder Errors { get; set; }
        bool HasErrors { get; }
        StringBuilder GetErrors();
        void ImportFile<T>(Stream attachment, ImportInfo importInfo, out List<T> dataList, bool readHiddenRows = false) where T : IExcelTemplate, new();
        byte[] ExportFile<T>(List<ExportInfo<T>> ExportInfo) where T : class, new();
    }
}
