/*
 * Maintains the test department lookup list over HTTP by forwarding each call to the department
 * service and returning its result unchanged. No call here writes an operation log entry, and the
 * controller holds no state beyond the injected service.
 */
using IXSAVIO.Business.BusinessLayersBLL.Modules.Lookups;
using IXSAVIO.Model.ViewModel.Requests;

using Microsoft.AspNetCore.Mvc;

namespace IXSAVIO.App.Controllers.V2.Modules.Visit
{
    /// <summary>
    /// Routes join the action name with a TestDepartment suffix, e.g.
    /// TestDepartment/CreateTestDepartment.
    /// </summary>
    [Route("[Controller]/[action]TestDepartment")]
    public class TestDepartmentController : MYEKOAPIControllerBase
    {
        private readonly ITestDepartmentBLL service;

        public TestDepartmentController(IHttpContextAccessor httpContextAccessor, ITestDepartmentBLL service) : base(httpContextAccessor)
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
