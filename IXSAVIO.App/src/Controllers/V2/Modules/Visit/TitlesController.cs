/*
 * Maintains the titles lookup list over HTTP, passing each call to the title service and returning
 * its result unchanged. No action writes an operation log entry, and no state is kept besides the
 * injected service.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups;
using IXSAVIO.Model.ViewModel.Requests;

using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Visit
{
    /// <summary>
    /// The suffix is singular, so routes read Titles/GetAllTitle and Titles/DeleteTitle although
    /// the controller name is plural.
    /// </summary>
    [Route("[Controller]/[action]Title")]
    public class TitlesController : MYEKOAPIControllerBase
    {
        private readonly ITitleBll service;

        public TitlesController(IHttpContextAccessor httpContextAccessor, ITitleBll service) : base(httpContextAccessor)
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
