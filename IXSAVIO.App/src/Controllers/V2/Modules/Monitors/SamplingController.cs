/*
 * Loads sampling rows and runs sampling operations through ISamplingBLL at Sampling/{action}.
 * Operations are logged after they complete, on a background task. The log uses the timestamp the
 * client sent rather than server time.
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
    public class SamplingController : MYEKOAPIControllerBase
    {
        private readonly ISamplingBLL service;
        private readonly ILoggingBLL logService;

        public SamplingController(IHttpContextAccessor httpContextAccessor, ISamplingBLL service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }

        /// <summary>
        /// Unpacks the date range and branch from the request into separate arguments. The call is
        /// synchronous, and its list is returned wrapped in ActionResult.
        /// </summary>
        [HttpPost]
        public ActionResult<List<AK_SamplingData_Result>> LoadAllSampling(DateRangeWithBranch model)
        {
            var result = service.GetAllSamplingData(model.DateFrom, model.DateTo, model.BranchId);
            return result;
        }

        [HttpPost]
        public async Task<SamplingOperationResponse> SamplingOperations(SamplingOperationParameters model)
        {
            var data = service.Operations(model);
            #region LOG
            // The log time comes from model.ClientDateTime, so it reflects the caller's clock.
            // Discarding the task keeps logging failures out of the response, and the entry
            // carries the operation's result.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.AKSamplingDashboard, LogDataTypeEnum.SamplingOperation, new { data }), model.ClientDateTime, model));
            #endregion
            return data;
        }

    }
}
