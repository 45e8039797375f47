/*
 * Returns the users available for chat, and tells the business layer which users currently hold a
 * SignalR connection.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Chat;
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
		public class ChatUsersController : MYEKOAPIControllerBase
		{
				private readonly IChatUsersBLL _service;

				public ChatUsersController(IHttpContextAccessor httpContextAccessor, IChatUsersBLL service) : base(httpContextAccessor)
				{
						_service = service;
				}

				[HttpGet]
				public async Task<List<KHA_GetAllUsersForChat_Result>> GetAllChatUsers()
				{
						// Each connected user's id is parsed from string to int, so a non-numeric
						// UserId in the shared list makes this request throw FormatException. An
						// id that appears several times in the list is passed as many times as it
						// appears.
						var resulting = await _service.GetAllChatUsers(IXSAVIO.Model.SignalRModel.SignalRContext.clientUserss.ConvertAll(x => int.Parse(x.UserId)));
						return resulting;
				}


		}
}
