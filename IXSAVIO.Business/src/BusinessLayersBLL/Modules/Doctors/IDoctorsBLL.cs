/*
 * Declares the doctor operations of the business layer, and every member returns a Task. They
 * cover name lookups returning lists or an Excel file, create and update by request model, a
 * doctor's last visits, and statistics for a date range.
 */
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Modules.Doctors;
using IXSAVIO.Model.ViewModel.Requests;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.Business.BusinessLayersBLL.Modules.Doctors
{
    /// <summary>
    /// Doctor lookup and renaming, a doctor's last visits, and doctor statistics over a date range.
    /// </summary>
    public interface IDoctorsBLL
    {
        Task<List<KO_GetLastVisitsForDoctor_Result>> GetLastVisitsForDoctor(int DoctorId);
        /// <summary>
        /// SearchMode defaults to 0 when callers omit it.
        /// </summary>
        Task<List<KO_GetDoctorStartWith_Result>> GetDoctorByNameStartWith(string DoctorName, int SearchMode = 0);
        Task<List<DoctorNameIDResponse>> GetDoctorByName(string DoctorName);
        /// <summary>
        /// Returns a FileDto from the NPOI exporter namespace instead of a list.
        /// </summary>
        Task<FileDto> GetDoctorByNameForExcel(string DoctorName);
        Task<UpdateDoctorResponse> UpdateDoctorName(UpdateDoctorRequest model);
        /// <summary>
        /// Creation and telephone update take the acting user's id, but the name update does not.
        /// </summary>
        Task<CreateDoctorResponse> CreateDoctorName(CreateDoctorRequest model, int UserId);
        Task<UpdateDoctorTelephoneResponse> UpdateDoctorTelePhone(UpdateDoctorTelephoneParameters model, int UserId);
        Task<CompareStatisticsChartsResponse> GetDoctorStatistics(DateRangeWithDoctor model);
    }
}
