/*
 * Returns page event lists and most-visited page lists through IOperationEventBLL at
 * OperationEvents/{action}.
 */
using IXSAVIO.App.Controllers;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Visit;
using IXSAVIO.Model.Model;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Shared
{

    [Route("[Controller]/[action]")]
    public class OperationEventsController : MYEKOAPIControllerBase
    {
        private readonly IOperationEventBLL service;

        public OperationEventsController(IHttpContextAccessor httpContextAccessor, IOperationEventBLL service) : base(httpContextAccessor)
        {
            this.service = service;
        }



        /// <summary>
        /// Returns the events for the page id taken from the query string.
        /// </summary>
        [HttpGet]
        public List<KHA_LoadPageEvent> LoadPageEvents(int PageId)
        {
            return service.LoadPageEvents(PageId);
        }

        /// <summary>
        /// The UserId query value is not passed on, and the list is built for the id returned by
        /// GetUserID instead.
        /// </summary>
        [HttpGet]
        public List<KHA_LoadMost5PageVisit> LoadMost5PageVisit(int UserId)
        {
            return service.LoadMost5PageVisit(GetUserID());
        }
    }
}
