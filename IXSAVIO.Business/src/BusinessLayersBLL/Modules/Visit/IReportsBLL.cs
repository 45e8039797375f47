using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    /// <summary>
    /// The visits of a deal over a date range (as rows or as a workbook) and a visit's result for one test.
    /// </summary>
    public interface IReportsBLL
    {
        Task<List<KHA_GetAllVisitsByDeelIDInRange_Result>> GetDeelReport(DeelReportRequest model);
        Task<FileDto> ExportDeelReportTask(DeelReportRequest model);
        List<KO_GetPatientResultByDocidAndTestCode_Result> GetReportResult(ReportResultRequest model);
    }
}
