/*
 * Provides report endpoints at Reports/{action}. They cover the visit report by Deel ID as JSON,
 * as a FileDto from the business layer, or as an Excel workbook built here, plus per-test patient
 * results and a fixed sample file. IReportsBLL supplies the data, IExportService turns the report
 * list into workbook bytes, and IWebHostEnvironment locates the sample file under the web root.
 */
using IXSAVIO.App.Controllers;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Visit;
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.IO;
using System.Net.Mime;
using System.Threading.Tasks;
using Utils.Services;
using Microsoft.AspNetCore.Hosting;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Logger.Model;
using IXSAVIO.Logger.Helper;
using System;

namespace IXSAVIO.App.Controllers.V2.Modules.Reports
{
    [Route("[Controller]/[action]")]
    public class ReportsController : MYEKOAPIControllerBase
    {
        private readonly IReportsBLL service;
        private readonly ILoggingBLL logService;
        private readonly IExportService exportService;
        private readonly IWebHostEnvironment _webHostEnvironment;
        public ReportsController(IHttpContextAccessor httpContextAccessor, IReportsBLL service, IWebHostEnvironment webHostEnvironment, ILoggingBLL logService, IExportService exportService) : base(httpContextAccessor)
        {
            _webHostEnvironment = webHostEnvironment;
            this.service = service;
            this.logService = logService;
            this.exportService = exportService;
        }
        [HttpPost]
        public async Task<List<KHA_GetAllVisitsByDeelIDInRange_Result>> GetDeelReport(DeelReportRequest model)
        {
            var result = await service.GetDeelReport(model);
            return result;
        }
        /// <summary>
        /// The business layer does the export, and its FileDto is returned as JSON rather than as a
        /// file response.
        /// </summary>
        [HttpPost]
        public async Task<FileDto> ExportDeelReportTask(DeelReportRequest model)
        {
            var result = await service.ExportDeelReportTask(model);
            return result;
        }
        [HttpPost]
        public List<KO_GetPatientResultByDocidAndTestCode_Result> GetReportResult(ReportResultRequest model)
        {
            var result = service.GetReportResult(model);
            return result;
        }
        /// <summary>
        /// Reuses GetDeelReport, so the workbook holds the same rows that the JSON endpoint
        /// returns.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> ExportDeelReportToExcelSheet(DeelReportRequest model)
        {
            var data = await service.GetDeelReport(model);
            var bytes = exportService.ExportAllVisitsByDeelIDInRange(data);
            // Marks the response inline and sets its size to the byte count. For example, a
            // 2048-byte workbook gives size=2048.
            var cd = new ContentDisposition()
            {
                DispositionType = "inline",
                Inline = true,
                Size = bytes.LongLength
            };

            Response.Headers.Add("content-disposition", cd.ToString());
            // nosniff tells browsers to keep the declared spreadsheet type instead of guessing one
            // from the bytes.
            Response.Headers.Add("X-Content-Type-Options", "nosniff");

            return File(bytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "test");
        }
        /// <summary>
        /// The class route is [Controller]/[action], and this template is appended to it, giving
        /// Reports/DownloadFile/DownloadFile.
        /// </summary>
        [HttpGet("DownloadFile")]
        public IActionResult DownloadFile()
        {
            string PathFile = Path.Combine(_webHostEnvironment.WebRootPath, "Sample.xlsx");
            // The stream is left open here because FileStreamResult disposes it after writing. A
            // missing Sample.xlsx throws FileNotFoundException when the stream opens.
            var stream = new FileStream(PathFile, FileMode.Open);
            return File(stream, "application/octet-stream", "Sample.xlsx");
        }

    }
}
