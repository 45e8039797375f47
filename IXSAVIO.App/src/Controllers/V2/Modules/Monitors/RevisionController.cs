/*
 * Serves revision monitor rows and reason updates at Revision/{action}, passing both to
 * IRevisionBLL. Reason updates are also recorded through ILoggingBLL once the business call has
 * finished. The log is written on a background task, so the response does not wait for it.
 */
using IXSAVIO.App.Controllers;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.App.Controllers.V2.Modules.Monitors
{
    [Route("[Controller]/[action]")]
    public class RevisionController : MYEKOAPIControllerBase
    {
        private readonly IRevisionBLL service;
        private readonly ILoggingBLL logService;

        public RevisionController(IHttpContextAccessor httpContextAccessor, IRevisionBLL service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }
        /// <summary>
        /// Returns the business layer's rows for the given date range and branch list as they come
        /// back.
        /// </summary>
        [HttpPost]
        public async Task<List<AK_Revision_Result>> GetAllRevision(DateRangeWithBranchsList model)
        {
            var result = await service.GetAllRevisionData(model);
            return result;
        }
        /// <summary>
        /// The update is awaited first so the log entry can include its ResultResponse, and the
        /// same response is then returned to the client.
        /// </summary>
        [HttpPost]
        public async Task<ResultResponse> UpdateReason(UpdateReasonParameters model)
        {
            var data = await service.UpdateReason(model);
            #region LOG
            // The task is discarded, so a failure in SaveOperationLog does not reach this request.
            // The timestamp is server time from DateTime.Now.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.AKRevisionMonitor, LogDataTypeEnum.SearchNurse, new { data }), DateTime.Now, model));
            #endregion

            return data;
        }

    }
}
