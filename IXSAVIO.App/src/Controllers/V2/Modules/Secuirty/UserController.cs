/*
 * Lists all users and renames a user through the user business layer, queuing an operation log
 * entry for each rename. The class carries no route attribute of its own.
 */
using IXSAVIO.Business;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.App.Controllers.V2.Modules.Secuirty
{
		public class UserController : MYEKOAPIControllerBase
		{
				private readonly IUserBLL service;
				private readonly ILoggingBLL logService;
				public UserController(
					IHttpContextAccessor httpContextAccessor,
					IUserBLL service,
				ILoggingBLL logService) : base(httpContextAccessor)
				{
						this.service = service;
						this.logService = logService;
				}
				[HttpGet]
				public ActionResult<List<GetAllUsersResponse>> GetAllUsers()
				{
						// This is called synchronously, and the list converts implicitly to an
						// ActionResult.
						var result = service.GetAllUsers();
						return result;
				}
				[HttpPost]
				public async Task<ResultResponse> UpdateUserName(UpdateUserNameRequest model)
				{
						var data = await service.UpdateUserName(model);
						// Logged under Secuirty_Users with the rename result under Data and the
						// request as payload. The log task is not awaited, so the response does
						// not depend on it.
						Task.Run(() => logService.SaveOperationLog(GetUserID(), Logger.Helper.LogHandler.LogHandlerFunc(IXSAVIO.Logger.Model.PageEnum.Secuirty_Users, IXSAVIO.Logger.Model.LogDataTypeEnum.Secuirty_Username, new { Data = data }), DateTime.Now, model));
						return data;
				}
		}
}
