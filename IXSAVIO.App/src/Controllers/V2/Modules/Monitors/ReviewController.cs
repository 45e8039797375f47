/*
 * Exposes Review/GetAllReview, which sends a date range and branch list to IReviewBLL and returns
 * its review rows unchanged. The route comes from the class template, so the action name becomes
 * the last URL segment.
 */
using IXSAVIO.App.Controllers;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Monitors;
using IXSAVIO.Model.Model;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXSAVIO.App.Controllers.V2.Modules.Monitors
{
    [Route("[Controller]/[action]")]
    public class ReviewController : MYEKOAPIControllerBase
    {
        private readonly IReviewBLL service;
        private readonly ILoggingBLL logService;

        public ReviewController(IHttpContextAccessor httpContextAccessor, IReviewBLL service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }
        /// <summary>
        /// The request body is forwarded without checks or user filtering, so any range or branch
        /// rules live in GetAllReviewData.
        /// </summary>
        [HttpPost]
        public async Task<List<AK_Review_Result>> GetAllReview(DateRangeWithBranchsList model)
        {
            var result = await service.GetAllReviewData(model);
            return result;
        }

    }
}
