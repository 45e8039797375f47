/*
 * Serves doctor data for one lab: every method opens its own context from the inherited connection
 * string and disposes it on return. Searches run either stored queries, moved onto the thread pool
 * when they are synchronous, or LINQ over the Doctors set; the Excel export feeds
 * GetDoctorByName's rows into the spreadsheet service. Renaming, creating and telephone changes
 * load or add a Doctor entity and save it in the same context. Statistics rows for a doctor and
 * date range are reshaped by HandleChartResponse into labels and per-type datasets, each named
 * through GetTypeName.
 */
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Excel.Services;
using IXSAVIO.Excel.Utils;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.Doctors;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Doctors
{
    /// <summary>
    /// Doctor lookups, renaming, and building statistics charts.
    /// </summary>
    public class DoctorsBLL : IXSAVIOBaseBLL, IDoctorsBLL
    {
        /// <summary>
        /// conString, which every method below uses, is not set in this class; it comes from the
        /// base class, which receives LabID.
        /// </summary>
        public DoctorsBLL(string LabID) : base(LabID)
        {

        }

        public async Task<List<KO_GetLastVisitsForDoctor_Result>> GetLastVisitsForDoctor(int DoctorId)
        {
            using MELMEBEXContext db = new MELMEBEXContext(conString);
            // The query is synchronous, so it runs on the thread pool; the context stays alive
            // until the await ends.
            return await Task.Run(()=> db.KO_GetLastVisitsForDoctor(DoctorId));
        }

        /// <summary>
        /// SearchMode defaults to 0 and goes to the stored query unchanged; the rows it matches
        /// depend on that query.
        /// </summary>
        public async Task<List<KO_GetDoctorStartWith_Result>> GetDoctorByNameStartWith(string DoctorName, int SearchMode = 0)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            return await Task.Run(()=>DB.KO_GetDoctorStartWith(DoctorName, SearchMode));
        }

        public async Task<List<DoctorNameIDResponse>> GetDoctorByName(string DoctorName)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // At most 100 doctors are returned, with no ordering, so which 100 a broad search
            // gives is up to the database; only name and ID are read.
            return await DB.Doctors.Where(x => x.DoctorName.Contains(DoctorName) || x.DoctorName.StartsWith(DoctorName)).Take(100)
                .Select(x => new DoctorNameIDResponse
                {
                    DoctorName = x.DoctorName,
                    DoctorID = x.DoctorID
                }).ToListAsync();
        }

        public async Task<FileDto> GetDoctorByNameForExcel(string DoctorName)
        {
            // The rows come from the same search, so the workbook also holds at most 100 doctors.
            var rows = await GetDoctorByName(DoctorName);
            // One right-to-left sheet with headers on row 0: the ID in column 0 as an integer, the
            // name in column 1 as text.
            var bytes = new ExcelService().ExportFile(new List<ExportInfo<DoctorNameIDResponse>>
            {
                new ExportInfo<DoctorNameIDResponse>
                {
                    ExcelVersion = ExcelVersions.xlsx,
                    SheetName = "Doctors",
                    HeaderRowIndex = 0,
                    IsRightToLeft = true,
                    DataList = rows,
                    Columns = new List<ExcelColumn>
                    {
                        new ExcelColumn { ObjectPropertyName = nameof(DoctorNameIDResponse.DoctorID), ColumnTitle = "DoctorID", ColumnIndex = 0, ColumnType = ExcelColumnTypes.Int },
                        new ExcelColumn { ObjectPropertyName = nameof(DoctorNameIDResponse.DoctorName), ColumnTitle = "DoctorName", ColumnIndex = 1, ColumnType = ExcelColumnTypes.String },
                    }
                }
            });
            // The bytes are returned with a file name and the xlsx MIME type so the caller can
            // send them as a download.
            return new FileDto("Doctors.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", bytes);
        }

        /// <summary>
        /// Returns an empty response when the ID doesn't exist; otherwise it returns the old and
        /// new names so the caller can show the change.
        /// </summary>
        public async Task<UpdateDoctorResponse> UpdateDoctorName(UpdateDoctorRequest model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The doctor is loaded through the same context that saves it, so the context tracks
            // the entity and SaveChangesAsync writes only the changed name.
            Doctor doc = DB.Doctors.FirstOrDefault(x => x.DoctorID == model.DoctorId);
            if (doc == null)
            {
                return new UpdateDoctorResponse();
            }
            string oldDoctorName = doc.DoctorName;
            doc.DoctorName = model.NewDoctorName;
             await DB.SaveChangesAsync();
            return new UpdateDoctorResponse(model.DoctorId, oldDoctorName, model.NewDoctorName);
        }

        public async Task<CreateDoctorResponse> CreateDoctorName(CreateDoctorRequest model, int UserId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // created_at takes the server clock, not a client time.
            Doctor doc = new Doctor { DoctorName = model.NewDoctorName, created_at = DateTime.Now, Created_by = UserId };
            DB.Doctors.Add(doc);
            await DB.SaveChangesAsync();
            // DoctorID is read after saving, so a key the database assigns on insert is in the
            // response.
            return new CreateDoctorResponse(doc.DoctorID, doc.DoctorName);
        }

        /// <summary>
        /// Same convention as UpdateDoctorName: an empty ("Failed") response when the ID doesn't exist.
        /// </summary>
        public async Task<UpdateDoctorTelephoneResponse> UpdateDoctorTelePhone(UpdateDoctorTelephoneParameters model, int UserId)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            Doctor doc = DB.Doctors.FirstOrDefault(x => x.DoctorID == model.DoctorId);
            if (doc == null)
            {
                return new UpdateDoctorTelephoneResponse();
            }
            // Only the telephone column changes; no modify stamp is written.
            doc.Telephone = model.TelephoneNumber;
            await DB.SaveChangesAsync();
            return new UpdateDoctorTelephoneResponse(model.DoctorId, model.TelephoneNumber);
        }
       
        public async Task<CompareStatisticsChartsResponse> GetDoctorStatistics(DateRangeWithDoctor model)
        {
            using MELMEBEXContext DB = new MELMEBEXContext(conString);
            // The stored query is synchronous, so it runs on the thread pool, getting the doctor
            // and both range ends as they arrive.
            List<AK_CompareStatisticsCharts_Result> data = await Task.Run(() => DB.AK_GetDoctorStatistics(model.doctorId, model.DateFrom, model.DateTo));
            return HandleChartResponse(data);
        }

        /// <summary>
        /// Builds one label per distinct TextLabel and one dataset per distinct TypeCode across all
        /// labels, with no duplicate type numbers, plus the income dataset (107) when no row has it.
        /// </summary>
        private CompareStatisticsChartsResponse HandleChartResponse(List<AK_CompareStatisticsCharts_Result> CompareDashboardResult)
        {
            // Worked example: rows (Jan, 1, 10), (Jan, 19, 5) and (Feb, 1, 7) give Labels [Jan,
            // Feb] and datasets 1, 19 and 107 in that order, with Totals [10, 7], [5, null] and
            // [null, null].
            var GroupedByTextLabel = CompareDashboardResult.GroupBy(x => x.TextLabel);
            CompareStatisticsChartsResponse response = new CompareStatisticsChartsResponse();
            foreach (var group in GroupedByTextLabel)
            {
                response.Labels.Add(group.Key);
                var GroupByEachCode = group.GroupBy(c => c.TypeCode);
                foreach (var typeGroup in GroupByEachCode)
                {
                    ChartDataSet ds = new ChartDataSet();

                    // A type code not listed in GetTypeName gets an empty name.
                    ds.DocTypeName = GetTypeName(typeGroup.Key);
                    ds.DocTypeNumber = typeGroup.Key;

                    // The first label that has a type creates its dataset; later labels with the
                    // same type skip it, so dataset order follows first appearance.
                    if (!response.DataSets.Any(x => x.DocTypeNumber == ds.DocTypeNumber))
                    {
                        response.DataSets.Add(ds);
                    }


                }

                // This check sits inside the label loop but adds 107 only on the first pass, after
                // that label's own types; with no rows there are no labels, so the response has no
                // datasets at all.
                if (!response.DataSets.Any(x => x.DocTypeNumber == 107))
                {
                    ChartDataSet ds = new ChartDataSet();
                    ds.DocTypeName = GetTypeName(107);
                    ds.DocTypeNumber = 107;
                    response.DataSets.Add(ds);
                }
            }

            // If several rows share a label and type, FirstOrDefault keeps the first one; the work
            // grows with labels times datasets times rows.
            foreach (ChartDataSet ds in response.DataSets)
            {
                // Total holds one value per label, in Labels order; a label with no row of that
                // type gets null.
                ds.Total = response.Labels.Select(l => CompareDashboardResult.Where(x => x.TextLabel == l && x.TypeCode == ds.DocTypeNumber).Select(x => x.Total).FirstOrDefault()).ToList();
            }
            return response;
        }

        /// <summary>
        /// Maps a statistic type code to its Arabic display name.
        /// </summary>
        private string GetTypeName(int? DocType)
        {
            // Null matches no case and also gets the empty name.
            switch (DocType)
            {
                case 1: return "إجمالي الزيارات";
                case 2: return "إجمالي المديونيات";
                case 3: return "إجمالي الاستردادات";
                case 8: return "إجمالي المصروفات";
                case 19: return "إجمالي التحصيل";
                case 99: return "إجمالي المتبقي";
                case 100: return "عدد الزيارات";
                case 101: return "عدد النتائج المطبوعة";
                case 102: return "عدد النتائج في المراجعة";
                case 103: return "عدد النتائج المتسلمة";
                case 104: return "عدد واتساب";
                case 105: return "عدد تمت مراجعتها";
                case 106: return "الصافي";
                case 107: return "إجمالي الدخل";

                default: return "";
            }
        }


    }
}
