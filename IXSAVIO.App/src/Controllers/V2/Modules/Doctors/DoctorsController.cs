/*
 * Exposes doctor lookup, export, visit history, statistics and editing as POST actions. Each
 * action passes fields from the request body to the injected doctor business layer and returns its
 * result unchanged. The three write actions then queue an operation log entry on a background task
 * that is not awaited. The entry records the caller's user id, the result wrapped under Data, the
 * current time and the request model.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Doctors;
using IXSAVIO.Business.ExcelExporter.NPOI;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using IXSAVIO.Model.ViewModel.Modules.Doctors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;

namespace IXSAVIO.App.Controllers.V2.Modules.Doctors
{
		/// <summary>
		/// With this template the actions resolve to paths such as Doctors/GetDoctorByName and
		/// Doctors/AddNewDoctor.
		/// </summary>
		[Route("[Controller]/[action]")]
		public class DoctorsController : MYEKOAPIControllerBase
		{

				private readonly IDoctorsBLL _service;
				private readonly ILoggingBLL logService;

				public DoctorsController(IHttpContextAccessor httpContextAccessor, IDoctorsBLL service, ILoggingBLL logService) : base(httpContextAccessor)
				{
						_service = service;
						this.logService = logService;
				}

				[HttpPost]
				public async Task<List<KO_GetDoctorStartWith_Result>> GetDoctorByNameStartWith(DoctorNameRequest model)
				{
						// The search mode is passed along with the name, and the business layer
						// decides how it is applied.
						var data = await _service.GetDoctorByNameStartWith(model.DoctorName, model.SearchMode);
						return data;
				}

				[HttpPost]
				public async Task<List<DoctorNameIDResponse>> GetDoctorByName(DoctorNameRequest model)
				{
						var data = await _service.GetDoctorByName(model.DoctorName);
						return data;
				}


				[HttpPost]
				public async Task<FileDto> GetDoctorByNameForExcel(DoctorNameRequest model)
				{
						// Returns the FileDto built by the business layer for the name search
						// instead of a list of rows.
						var data = await _service.GetDoctorByNameForExcel(model.DoctorName);
						return data;
				}

				[HttpPost]
				public async Task<List<KO_GetLastVisitsForDoctor_Result>> GetLastVisitsForDoctor(DoctorIDRequest model)
				{
						var data = await _service.GetLastVisitsForDoctor(model.DoctorId);
						return data;
				}

				[HttpPost]
				public async Task<CompareStatisticsChartsResponse> GetAllDoctorStatisticsData(Model.ViewModel.Requests.DateRangeWithDoctor model)
				{
						// The route follows the action name GetAllDoctorStatisticsData, not the
						// name of the service method it calls.
						CompareStatisticsChartsResponse data = await _service.GetDoctorStatistics(model);
						return data;
				}

				[HttpPost]
				public async Task<UpdateDoctorResponse> UpdateDoctorName(UpdateDoctorRequest model)
				{
						var data = await _service.UpdateDoctorName(model);
						// The log call runs on Task.Run without await, so the response is returned
						// without waiting for it. An exception thrown while logging is not
						// reported to the caller.
						Task.Run(() => logService.SaveOperationLog(GetUserID(),Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Doctors, IXSAVIO.Logger.Model.LogDataTypeEnum.Doctors_UpdateDoctor, new { Data = data }), DateTime.Now, model));
						return data;
				}
				[HttpPost]
				public async Task<CreateDoctorResponse> AddNewDoctor(CreateDoctorRequest model)
				{
						// Unlike the rename, creation passes the caller's user id to the business
						// layer along with the request.
						var data = await _service.CreateDoctorName(model, GetUserID());
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Doctors, IXSAVIO.Logger.Model.LogDataTypeEnum.Doctors_AddDoctor, new { Data = data }), DateTime.Now, model));

						return data;
				}

				[HttpPost]
				public async Task<object> UpdateDoctorTelephoneTask(UpdateDoctorTelephoneParameters model)
				{
						var data = await _service.UpdateDoctorTelePhone(model, GetUserID());
						// Logged under the Doctors_AddDoctorPhone log type, with the same
						// unawaited pattern as the other writes.
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Doctors, IXSAVIO.Logger.Model.LogDataTypeEnum.Doctors_AddDoctorPhone, new { Data = data }), DateTime.Now, model));
						return data;
				}
		}
}
