/*
 * Serves create, read, update, delete and reordering for Deel lookup entries by forwarding each
 * request to the Deel business layer. Each write also queues an unawaited operation log entry
 * tagged with the Lookups_Deel page and a log type for that operation.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.App.Controllers.V2.Modules.Lookups
{
		/// <summary>
		/// The Deel suffix is appended to every action name. The paths are therefore
		/// Deel/GetAllDeel, Deel/CreateDeel, Deel/DeleteDeel and Deel/ReOrderDeelDeel.
		/// </summary>
		[Route("[Controller]/[action]Deel")]
		public class DeelController : MYEKOAPIControllerBase
		{
				private readonly IDeelBLL service;
				private readonly IXSAVIO.Business.BusinessLayersBLL.Modules.Logging.ILoggingBLL logService;
				public DeelController(
					IHttpContextAccessor httpContextAccessor,
					IDeelBLL service, IXSAVIO.Business.BusinessLayersBLL.Modules.Logging.ILoggingBLL logService) : base(httpContextAccessor)
				{
						this.service = service;
						this.logService = logService;
				}

				[HttpGet]
				public async Task<List<DealViewModel>> GetAll() => await service.GetAll();

				[HttpGet]
				public async Task<List<DealViewModel>> GetAllForDropDown() => await service.GetAllForDropDown();

				[HttpPost]
				public async Task<DealViewModel> Create([FromBody] DealViewModel model)
				{
						// The caller's user id goes to the business layer with the model. The
						// returned entry is both the response and the logged Id value.
						var result = await service.Create(model, GetUserID());
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Lookups_Deel, IXSAVIO.Logger.Model.LogDataTypeEnum.Lookups_AddDeal, new { Id = result }), DateTime.Now, model));
						return result;
				}
				[HttpPost]
				public async Task<int> Update([FromBody] DealViewModel model)
				{
						var result = await service.Update(model, GetUserID());
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Lookups_Deel, IXSAVIO.Logger.Model.LogDataTypeEnum.Lookups_EditDeal, new { Id = result }), DateTime.Now, model));
						return result;
				}
				[HttpPost]
				public async Task<int> Delete([FromQuery]int id)
				{
						// The id comes from the query string rather than a body, so the log call
						// builds an anonymous object holding that id as its request payload.
						var result = await service.Delete(id);
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Lookups_Deel, IXSAVIO.Logger.Model.LogDataTypeEnum.Lookups_RemoveDeal, new { Id = result }), DateTime.Now, new { Id = id }));
						return result;
				}
				[HttpPost]
				public async Task<int> ReOrderDeel(ReOrderViewModel model)
				{
						// Unlike create and update, no user id is passed for reordering.
						var result = await service.ReOrderDeel(model);
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Lookups_Deel, IXSAVIO.Logger.Model.LogDataTypeEnum.Lookups_ReorderDeal, new { Id = result }), DateTime.Now, model));
						return result;
				}
		}

}
