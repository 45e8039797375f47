/*
 * Produces a visit report for a deel id over a date range, either as stored-procedure rows or as
 * an .xlsx file built from those same rows. It also looks up a patient's result for one visit and
 * test code. Each query opens its own database context.
 */
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Excel.Services;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.SP_ViewModel;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Utils.Services;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Visit
{
    public class ReportsBLL : IXSAVIOBaseBLL, IReportsBLL
    {
        public ReportsBLL(string LabID) : base(LabID) { }

        public async Task<List<KHA_GetAllVisitsByDeelIDInRange_Result>> GetDeelReport(DeelReportRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The await stays inside the using scope, so the context is disposed only after the
            // query has finished.
            return await DB.KHA_GetAllVisitsByDeelIDInRange(model.deelId, model.DateFrom, model.DateTo);
        }

        public async Task<FileDto> ExportDeelReportTask(DeelReportRequest model)
        {
            // The export reruns the query through GetDeelReport and passes the rows to
            // ExportService, whose byte array becomes the file content.
            var bytes = new ExportService(new ExcelService()).ExportAllVisitsByDeelIDInRange(await GetDeelReport(model));
            return new FileDto("DeelReport.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", bytes);
        }

        public List<KO_GetPatientResultByDocidAndTestCode_Result> GetReportResult(ReportResultRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // VisitId is passed as the document id the procedure filters on.
            return DB.KO_GetPatientResultByDocidAndTestCode(model.VisitId, model.TestCode);
        }
    }
}
