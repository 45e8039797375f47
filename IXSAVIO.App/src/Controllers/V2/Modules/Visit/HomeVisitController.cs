/*
 * Exposes home-visit request operations as POST endpoints. Each one forwards its input to the
 * home-visit business service and returns the service's result unchanged. Every action follows the
 * same path: await the service call, then start an operation-log write tagged with the Home_Visit
 * page and an action-specific log type, and return without waiting for that write. The current
 * user's id comes from GetUserID, inherited from the base controller. Only the add and convert
 * service calls receive that id.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Visit;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using System;
using System.Threading.Tasks;
using IXSAVIO.Logger.Helper;

namespace IXSAVIO.App.Controllers.V2.Modules.Visit
{
    public class HomeVisitController : MYEKOAPIControllerBase
    {
        private readonly IHomeVisitBLL service;
        private readonly ILoggingBLL logService;
        /// <summary>
        /// The HTTP context accessor goes to the base controller, which GetUserID relies on. The
        /// two services are kept for the lifetime of the controller instance.
        /// </summary>
        public HomeVisitController(IHttpContextAccessor httpContextAccessor, IHomeVisitBLL service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }

        [HttpPost]
        public async Task<bool> AddNewHomeVisit(HomeVisitEditorRequest model)
        {
            bool result;

            // A RequestId of 0 marks a new request, which is created under the current user. Any
            // other value, including a negative one, is treated as an existing id and sent to the
            // update path, which gets no user id.
            if (model.RequestId == 0)
            {
                result = await this.service.AddNewHomeVisit(model, this.GetUserID());
            }
            else
            {
                result = await this.service.UpdateHomeVisit(model);
            }

            // not waiting to finish, so the operation doesnt affect performance 
            _ = Task.Run(() => this.logService.SaveOperationLog(
                    userId: this.GetUserID(),
                    dataLog: LogHandler.LogHandlerFunc(Logger.Model.PageEnum.Home_Visit, Logger.Model.LogDataTypeEnum.Home_Visit_AddNewHomeVisit_Result, new { result }),
                    entryDate: DateTime.Now,
                    model: model
                    ));

            return result;
        }

        [HttpPost]
        public async Task<List<KO_GetAllHomeVisitRequest_Result>> GetAllHomeVisitRequest()
        {
            var result = await this.service.GetAllHomeVisitRequest();

            // not waiting to finish, so the operation doesnt affect performance 
            _ = Task.Run(() => this.logService.SaveOperationLog(
                                userId: this.GetUserID(),
                                dataLog: LogHandler.LogHandlerFunc(Logger.Model.PageEnum.Home_Visit, Logger.Model.LogDataTypeEnum.Home_Visit_GetAllHomeVisitRequest_Result, new { result }),
                                entryDate: DateTime.Now,
                                model: 0
                                ));

            return result;
        }

        [HttpPost]
        public async Task<bool> ConvertHomeVisitRequestToVisit(ConvertHomeVisitToVisitRequest model)
        {
            var result = await this.service.ConvertHomeVisitRequestToVisit(model, this.GetUserID());

            // not waiting to finish, so the operation doesnt affect performance 
            _ = Task.Run(() => this.logService.SaveOperationLog(
                                userId: this.GetUserID(),
                                dataLog: LogHandler.LogHandlerFunc(Logger.Model.PageEnum.Home_Visit, Logger.Model.LogDataTypeEnum.Home_Visit_ConvertHomeVisitRequestToVisit_Result, new { result }),
                                entryDate: DateTime.Now,
                                model : model
                                ));

            return result;
        }


        [HttpPost]
        public async Task<bool> CheckIfCustomerHasHomeVisitRequest(CheckIfCustomerHasHomeVisitRequest model)
        {
            var result = await this.service.CheckIfCustomerHasHomeVisitRequest(model);

            // not waiting to finish, so the operation doesnt affect performance 
            _ = Task.Run(() => this.logService.SaveOperationLog(
                                userId: this.GetUserID(),
                                dataLog: LogHandler.LogHandlerFunc(Logger.Model.PageEnum.Home_Visit, Logger.Model.LogDataTypeEnum.Home_Visit_CheckIfCustomerHasHomeVisitRequest_Result, new { result }),
                                entryDate: DateTime.Now,
                                model: model
                                ));

            return result;
        }

        [HttpPost]
        public async Task<bool> DeleteHomeVisitRequest(int homeVisitRequestId)
        {
            // The service method name is used exactly as the interface spells it.
            var result = await this.service.DeletetHomeVisitRequest(homeVisitRequestId);

            // not waiting to finish, so the operation doesnt affect performance 
            _ = Task.Run(() => this.logService.SaveOperationLog(
                    userId: this.GetUserID(),
                    dataLog: LogHandler.LogHandlerFunc(Logger.Model.PageEnum.Home_Visit, Logger.Model.LogDataTypeEnum.Home_Visit_DeleteHomeVisitRequest_Result, new { result }),
                    entryDate: DateTime.Now,
                    model: new { homeVisitRequestId = homeVisitRequestId }
                    ));

            return result;
        }
    }
}
