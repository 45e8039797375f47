/*
 * Lists every permission and adds new ones through the permissions business layer. Each addition
 * is logged with the caller's user id on a background task that is not awaited.
 */
using IXSAVIO.Business;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.App.Controllers.V2.Modules.Secuirty
{
		[Route("[Controller]/[action]")]
		public class PermissionsController : MYEKOAPIControllerBase
		{
				private readonly IPermissionsBLL service;
				private readonly ILoggingBLL logService;
				public PermissionsController(
					IHttpContextAccessor httpContextAccessor,
					IPermissionsBLL service,
				ILoggingBLL logService) : base(httpContextAccessor)
				{
						this.service = service;
						this.logService = logService;
				}
				[HttpGet]
				public ActionResult<List<A_Permission>> GetAllPermissions()
				{
						// This is a synchronous call, and the list is wrapped in an ActionResult
						// by implicit conversion.
						var result = service.GetAllPermissions();
						return result;
				}


				[HttpPost]
				public async Task<ResultResponse> AddNewPermission(AddPermissionsRequest model)
				{
						var data = await service.AddingNewPermission(model);
						// The log is queued only after the add completes and records its result
						// under Data. The response does not wait for the log write.
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Secuirty_Permissions,IXSAVIO.Logger.Model.LogDataTypeEnum.Secuirty_AddPermission, new { Data = data }), DateTime.Now, model));

						return data;
				}

		}
}
