/*
 * Carries a produced file as its name, a type text and its bytes. IReportsBLL's workbook export
 * returns it, and the empty constructor allows filling it by property.
 */
namespace IXSAVIO.Business.ExcelExporter.NPOI
{
    public class FileDto
    {
        public string FileName { get; set; }
        public string FileType { get; set; }
        public byte[] FileContent { get; set; }

        public FileDto() { }

        public FileDto(string fileName, string fileType, byte[] fileContent)
        {
            FileName = fileName;
            FileType = fileType;
            FileContent = fileContent;
        }
    }
}
