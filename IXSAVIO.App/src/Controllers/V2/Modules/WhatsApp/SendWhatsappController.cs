/*
 * Sends WhatsApp messages and updates message templates through ISendWhatsapp at
 * SendWhatsapp/{action}. Each action awaits the service and then starts a background log entry
 * under AKWhatsappMonitor that carries the result. That result is returned without waiting for the
 * log.
 */
using System;
using System.Threading.Tasks;
using IXSAVIO.App.Controllers;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.WhatsApp;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.WhatsApp
{
    [Route("[Controller]/[action]")]
    public class SendWhatsappController : MYEKOAPIControllerBase
    {
        private readonly ISendWhatsapp service;
        private readonly ILoggingBLL logService;

        public SendWhatsappController(IHttpContextAccessor httpContextAccessor, ISendWhatsapp service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }
        /// <summary>
        /// Returns the service's bool unchanged, and the log entry records the same value whether
        /// it is true or false.
        /// </summary>
        [HttpPost]
        public async Task<bool> SendWhatsappMessage(SendWhatsAppRequest model)
        {
            var result = await service.SendWhatsappMessage(model);
            #region Log
            // The timestamp is server time from DateTime.Now. Because the task is discarded, an
            // exception in SaveOperationLog does not affect this response.
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.AKWhatsappMonitor, LogDataTypeEnum.SendMessage, new { result }), DateTime.Now, model));
            #endregion
            return result;
        }
        /// <summary>
        /// Follows the same flow as sending a message, logged as UpdateTemplates with the
        /// ResultResponse from the service.
        /// </summary>
        [HttpPost]
        public async Task<ResultResponse> UpdateWhatsAppTemplates(UpdateWhatsAppTemplatesRequest model)
        {
            var result = await service.UpdateWhatsAppTemplates(model);
            #region Log
            _ = Task.Run(() => logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.AKWhatsappMonitor, LogDataTypeEnum.UpdateTemplates, new { result }), DateTime.Now, model));
            #endregion
            return result;
        }

    }
}
