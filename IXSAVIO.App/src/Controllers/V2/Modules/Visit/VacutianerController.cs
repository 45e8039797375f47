/*
 * Maintains the vacutainer lookup list over HTTP, forwarding each call to the service and
 * returning its result unchanged. No action writes an operation log entry, and the controller
 * keeps no state besides the injected service.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups;
using IXSAVIO.Model.ViewModel.Requests;

using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Visit
{
    /// <summary>
    /// Routes append a Vacutianer suffix to the action, e.g. Vacutianer/CreateVacutianer, keeping
    /// the spelling used in the names.
    /// </summary>
    [Route("[Controller]/[action]Vacutianer")]
    public class VacutianerController : MYEKOAPIControllerBase
    {
        private readonly IVacutianerBLL service;

        public VacutianerController(IHttpContextAccessor httpContextAccessor, IVacutianerBLL service) : base(httpContextAccessor)
        {
            this.service = service;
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

        [HttpPost]
        public async Task<IdNameDropDown> Create([FromBody] IdNameDropDown model)
        {
            var result = await service.Create(model);
            return result;
        }

        [HttpPut]
        public async Task<int> Update([FromBody] IdNameDropDown model)
        {
            var result = await service.Update(model);
            return result;
        }

        [HttpPost]
        public async Task<int> Delete([FromQuery] int id)
        {
            var result = await service.Delete(id);
            return result;
        }
    }
}
