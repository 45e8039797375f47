/*
 * Manages the link between users and permissions from both sides: the permissions a given user
 * holds and the users holding a given permission. Each side can be read and granted. Reads are
 * synchronous calls to the business layer. Both grant actions await the business layer and then
 * queue an unawaited log entry under the Secuirty_Permissions page.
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
		public class UserPermissionsController : MYEKOAPIControllerBase
		{
				private readonly IUserPermissionsBLL service;
				private readonly ILoggingBLL logService;
				public UserPermissionsController(
					IHttpContextAccessor httpContextAccessor,
					IUserPermissionsBLL service,
				ILoggingBLL logService) : base(httpContextAccessor)
				{
						this.service = service;
						this.logService = logService;
				}

				[HttpGet]
				public ActionResult<List<AK_GetAllPermissionsAndUserGranted_Result>> GetAllUserPermissions(int EmployeeUserId)
				{
						// The inspected user's id comes from the query string and the caller's id
						// from GetUserID, and both go to the business layer.
						var result = service.GetAllUserPermissions(EmployeeUserId, GetUserID());
						return result;
				}


				[HttpGet]
				public ActionResult<List<KHA_GetAllUsersForPermissionGranted_Result>> GetAllPermissionUsers(int permissionId)
				{
						// Only the permission id is passed, so the caller's id takes no part in
						// this read.
						var result = service.GetAllPermissionUsers( permissionId);
						return result;
				}


				[HttpPost]
				public async Task<ResultResponse> AddPermissionsOnUser(AddPermissionsOnUserRequest model)
				{
						var result = await service.AddPermissionsOnUser(model);

						// Logged after the grant completes, with the result under Data. Because
						// the task is not awaited, a logging failure does not change the response.
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Secuirty_Permissions,IXSAVIO.Logger.Model.LogDataTypeEnum.Secuirty_AddPermissionsOnUser , new { Data = result }), DateTime.Now, model));

						return result;
				}

				[HttpPost]
				public async Task<ResultResponse> AddUsersOnPermission(AddUsersOnPermissionRequest model)
				{
						var result = await service.AddUsersOnPermission(model);
						// Uses the same logging as AddPermissionsOnUser but with the
						// Secuirty_AddUsersOnPermission log type.
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Secuirty_Permissions, IXSAVIO.Logger.Model.LogDataTypeEnum.Secuirty_AddUsersOnPermission, new { Data = result }), DateTime.Now, model));

						return result;
				}


		}
}
