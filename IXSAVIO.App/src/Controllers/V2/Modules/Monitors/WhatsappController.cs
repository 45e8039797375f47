/*
 * Returns the visits that match WhatsappParameters by passing the request to AK_WhatsappSearch on
 * IWhatsappBLL and returning its list unchanged. Unlike the other monitor controllers here, the
 * class carries no Route attribute of its own.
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
    public class WhatsappController : MYEKOAPIControllerBase
    {
        private readonly IWhatsappBLL service;
        private readonly ILoggingBLL logService;

        public WhatsappController(IHttpContextAccessor httpContextAccessor, IWhatsappBLL service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }
        /// <summary>
        /// Nothing is logged for this search, and the result is not filtered by user here.
        /// </summary>
        [HttpPost]
        public async Task<List<AK_Whatsapp_result>> GetAllWhatsappNeededVisits(WhatsappParameters model)
        {
            var result = await service.AK_WhatsappSearch(model);
            return result;
        }
    }
}
