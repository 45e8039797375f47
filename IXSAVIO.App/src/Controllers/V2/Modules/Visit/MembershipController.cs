/*
 * Maintains the membership lookup list over HTTP, forwarding each call to the membership service
 * and returning its result unchanged. The two list reads return directly. Create, update, delete
 * and reorder each start an unawaited log task tagged with the Membership page and a matching log
 * type. The task records the caller's user id, local time, the result wrapped as result, and the
 * request.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Logging;
using IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups;
using IXSAVIO.Logger.Helper;
using IXSAVIO.Logger.Model;
using IXSAVIO.Model.ViewModel.Requests;

using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Visit
{
    /// <summary>
    /// The literal suffix follows the action name, so Delete is reached at
    /// Membership/DeleteMembership and GetAll at Membership/GetAllMembership.
    /// </summary>
    [Route("[Controller]/[action]Membership")]
    public class MembershipController : MYEKOAPIControllerBase
    {
        private readonly IMembershipBLL service;
        private readonly ILoggingBLL logService;

        public MembershipController(IHttpContextAccessor httpContextAccessor, IMembershipBLL service, ILoggingBLL logService) : base(httpContextAccessor)
        {
            this.service = service;
            this.logService = logService;
        }

        [HttpGet]
        public async Task<List<IdNameDropDown>> GetAll()
        {
            var result = await service.GetAll();
            return result;
        }

        [HttpGet]
        public async Task<List<IdNameDropDown>> GetAllForDropDown()
        {
            var result = await service.GetAllForDropDown();
            return result;
        }

        /// <summary>
        /// The new item is read from the JSON body; the item the service returns is both logged and
        /// sent back.
        /// </summary>
        [HttpPost]
        public async Task<IdNameDropDown> Create([FromBody] IdNameDropDown model)
        {
            var result = await service.Create(model);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Membership, LogDataTypeEnum.CreateMembership, new { result }), DateTime.Now, model);
            });
            return result;
        }

        [HttpPut]
        public async Task<int> Update([FromBody] IdNameDropDown model)
        {
            // Update is bound to PUT, unlike create and delete, which use POST.
            var result = await service.Update(model);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Membership, LogDataTypeEnum.UpdateMemberShip, new { result }), DateTime.Now, model);
            });
            return result;
        }

        [HttpPost]
        public async Task<int> Delete([FromQuery] int id)
        {

            // The id comes from the query string and is logged wrapped in an anonymous object,
            // since the request has no model.
            var result = await service.Delete(id);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Membership, LogDataTypeEnum.DeleteMemberShip, new { result }), DateTime.Now, new { id });
            });
            return result;
        }

        [HttpPost]
        public async Task<int> ReOrder(ReOrderViewModel model)
        {
            // Reordering is logged as a change, with the whole ReOrderViewModel stored as the
            // request.
            var result = await service.ReOrder(model);
            Task.Run(() =>
            {
                return logService.SaveOperationLog(GetUserID(), LogHandler.LogHandlerFunc(PageEnum.Membership, LogDataTypeEnum.OrderingMemberShip, new { result }), DateTime.Now, model);
            });
            return result;
        }
    }
}
