/*
 * Lets a client read or prune the in-memory list of connected SignalR users. That list is held in
 * the static SignalRContext.clientUserss, so every request shares it.
 */
using IXSAVIO.Model.SignalRModel;
using IXSAVIO.Model.ViewModel.SignalRModel;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;

namespace IXSAVIO.App.Controllers.V2.Modules.Hub
{
		[Route("api/[controller]")]
		[ApiController]
		public class HubClientController : ControllerBase
		{
				[HttpGet]
				public ActionResult<List<ClientUser>> getAll()
				{
						return SignalRContext.clientUserss.ToList();
				}

				[HttpPost]
				public ActionResult<bool> DeleteUser(string UserId)
				{

						// Removes every entry with the given id, not just the first, and returns
						// false when none matched. The ToList copy is needed because removing from
						// the list while enumerating it would throw.
						if (SignalRContext.clientUserss.Any(x => x.UserId == UserId))
						{
								SignalRContext.clientUserss
										.Where(x => x.UserId == UserId)
										.ToList()
										.ForEach(user =>
										{
												SignalRContext.clientUserss.Remove(user);
										});
								return true;
						}
						return false;
				}
		}
}
