/*
 * Maintains the test sample type lookup list over HTTP, forwarding each call to the sample type
 * service and returning its result unchanged. None of these actions write an operation log entry,
 * and the controller keeps no state besides the injected service.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups;
using IXSAVIO.Model.ViewModel.Requests;

using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Visit
{
    /// <summary>
    /// Routes append a TestSampleType suffix to the action name, e.g.
    /// TestSampleType/GetAllTestSampleType.
    /// </summary>
    [Route("[Controller]/[action]TestSampleType")]
    public class TestSampleTypeController : MYEKOAPIControllerBase
    {
        private readonly ITestSampleTypeBLL service;

        public TestSampleTypeController(IHttpContextAccessor httpContextAccessor, ITestSampleTypeBLL service) : base(httpContextAccessor)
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
